using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utilities.Extentions.BeforeInit {

    /// <summary>
    /// The game's texts in six languages, read from the resource "localization": a CSV table with a
    /// key column and one column a language, headed by its code.
    /// </summary>
    public static class LocalizationText {

        static Dictionary<string, string[]> table;
        static string[] languages;
        static int language_column = 1;

        /// <summary>
        /// The code last set.
        /// </summary>
        public static string language = "en";

        /// <summary>
        /// An unknown code falls back to English.
        /// </summary>
        public static void SetLanguage (string code) {

            language = code;
            Load_Table ();
            language_column = Math.Max (1, Array.IndexOf (languages, code));

        }

        /// <summary>
        /// A key missing from the table reads as itself.
        /// </summary>
        public static string GetText (string key) {

            Load_Table ();
            string[] row;
            if (table.TryGetValue (key, out row) && language_column < row.Length) {
                return row [language_column];
            }
            return key;

        }

        static void Load_Table () {

            if (table != null) {
                return;
            }

            table = new Dictionary<string, string[]> ();
            string[] lines = Resources.Load<TextAsset> ("localization").text.Split ('\n');
            languages = lines [0].Trim ().Split (',');

            for (int i = 1; i < lines.Length; i++) {
                string[] row = lines [i].Trim ().Split (',');
                if (row.Length > 1) {
                    table [row [0]] = row;
                }
            }

        }

    }

}

// Plain stand-in for the share plug-in: no share sheet; prints what it would share.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string title, string url)
    {
        Console.WriteLine("Share: " + title + " " + url);
    }
}

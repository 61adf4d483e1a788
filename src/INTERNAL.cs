/*
 * Static build ID and a download location string built from it.
 */
using UnityEngine;

public class INTERNAL
{
    public static string ID = "whitewash_facebook_release";

    public static string URL = "http://www.studio.example/apps/whitewash/" + ID + ".unity3d";
}

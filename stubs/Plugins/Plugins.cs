// Stand-ins for three small outside libraries this project calls:
// - InstallCheckPlugin (the Android native install check): answers from a list of installed
//   packages that the host may set; empty by default.
// - ScrollCodeLib.Asset: the string extension IsMatch (a regular-expression match).
// - Crypt: decodes nothing; the stored id it would decrypt is never written by this code, so
//   Decrypt answers an empty string.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour
{
    public static readonly List<string> Installed = new List<string>();

    public bool isInstalled(string package) => Installed.Contains(package);
}

namespace ScrollCodeLib.Asset
{
    public static class StringExtension
    {
        public static bool IsMatch(this string text, string pattern) => text != null && Regex.IsMatch(text, pattern);
    }
}

public static class Crypt
{
    public static string Decrypt(string text) => string.Empty;
}

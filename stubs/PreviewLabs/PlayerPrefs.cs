// Stand-in for the PreviewLabs PlayerPrefs plug-in: typed keys (bool, int, float, colour) kept in
// memory and written to a file under Application.persistentDataPath by Flush and when the app quits.
using System.Globalization;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static PrefsFile file = new PrefsFile("previewlabs-prefs.txt");

        public static bool HasKey(string key) { return file.Has(key); }
        public static void DeleteKey(string key) { file.Delete(key); }
        public static void Flush() { file.Save(); }

        public static int GetInt(string key, int defaultValue = 0) { return file.GetInt(key, defaultValue); }
        public static void SetInt(string key, int value) { file.SetInt(key, value); }
        public static float GetFloat(string key, float defaultValue = 0) { return file.GetFloat(key, defaultValue); }
        public static void SetFloat(string key, float value) { file.SetFloat(key, value); }
        public static string GetString(string key, string defaultValue = "") { return file.Get(key) ?? defaultValue; }
        public static void SetString(string key, string value) { file.Set(key, value); }
        public static bool GetBool(string key, bool defaultValue = false) { return file.Has(key) ? file.Get(key) == "True" : defaultValue; }
        public static void SetBool(string key, bool value) { file.Set(key, value ? "True" : "False"); }

        public static Color GetColor(string key, Color defaultValue)
        {
            string[] p = (file.Get(key) ?? "").Split(',');
            float r, g, b, a;
            if (p.Length == 4 && Parse(p[0], out r) && Parse(p[1], out g) && Parse(p[2], out b) && Parse(p[3], out a))
                return new Color(r, g, b, a);
            return defaultValue;
        }
        public static void SetColor(string key, Color value)
        {
            file.Set(key, string.Join(",", Format(value.r), Format(value.g), Format(value.b), Format(value.a)));
        }

        static bool Parse(string s, out float f) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f); }
        static string Format(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }
    }
}

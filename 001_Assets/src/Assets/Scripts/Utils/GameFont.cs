/*
 * Holds string constants naming font paths under GUI/Fonts: two families, each given as a shared
 * prefix and as full paths that append a number to that prefix. The class has no members beyond
 * these constants.
 */
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class GameFont
    {
        /// <summary>
        /// The Chinese and Korean prefixes are the same string, so both languages resolve to one
        /// family; only the west prefix differs.
        /// </summary>
        public const string ChineseFontPathBeginning = "GUI/Fonts/ArialUnicode";
        public const string KoreanFontPathBeginning = "GUI/Fonts/ArialUnicode";
        public const string WestFontPathBeginning = "GUI/Fonts/Gost";
        
        public const string ArialUnicode8 = "GUI/Fonts/ArialUnicode8";
        public const string ArialUnicode12 = "GUI/Fonts/ArialUnicode12";
        public const string ArialUnicode15 = "GUI/Fonts/ArialUnicode15";
        public const string ArialUnicode18 = "GUI/Fonts/ArialUnicode18";
        public const string ArialUnicode24 = "GUI/Fonts/ArialUnicode24";
        public const string ArialUnicode30 = "GUI/Fonts/ArialUnicode30";
        public const string ArialUnicode36 = "GUI/Fonts/ArialUnicode36";
        public const string ArialUnicode48 = "GUI/Fonts/ArialUnicode48";
        public const string ArialUnicode72 = "GUI/Fonts/ArialUnicode72";

        /// <summary>
        /// Each full path equals a prefix plus its number, e.g. WestFontPathBeginning followed by
        /// "24" gives Gost24, so a path built from a prefix and a number reaches these same values.
        /// </summary>
        public const string Gost108 = "GUI/Fonts/Gost108";	
        public const string Gost12 = "GUI/Fonts/Gost12";	
        public const string Gost144 = "GUI/Fonts/Gost144";	
        public const string Gost15 = "GUI/Fonts/Gost15";	
        public const string Gost18 = "GUI/Fonts/Gost18";	
        public const string Gost20 = "GUI/Fonts/Gost20";	
        public const string Gost24 = "GUI/Fonts/Gost24";	
        public const string Gost30 = "GUI/Fonts/Gost30";	
        public const string Gost36 = "GUI/Fonts/Gost36";	
        public const string Gost40 = "GUI/Fonts/Gost40";	
        public const string Gost48 = "GUI/Fonts/Gost48";	
        public const string Gost58 = "GUI/Fonts/Gost58";	
        public const string Gost72 = "GUI/Fonts/Gost72";	
        public const string Gost8 = "GUI/Fonts/Gost8";	
    }
}

using System.Collections.Generic;
using ZalveVik.SymeRex.DAL.Client;
using ZalveVik.SymeRex.DAL.Translator;

namespace MyCustomers.Core
{
    /// <summary>
    /// What the app knows of the signed-in client, shared by its activities.
    /// </summary>
    public static class AppInformation
    {
        /// <summary>
        /// The app's version, the manifest's versionName.
        /// </summary>
        public const string Version = "1.0";

        private static TranslatorManager _translator;

        public static ClientInformation ClientInformation { get; set; }
        public static string Token { get; set; }
        public static string Language { get; set; }
        /// <summary>
        /// This starts as an empty list, never null, and Logout keeps it that way.
        /// </summary>
        public static List<MenuInfo> Menu { get; set; } = new List<MenuInfo>();
        public static int LoginAttemps { get; set; }

        /// <summary>
        /// The phrase in the client's language.
        /// </summary>
        public static string Translate(string phrase)
        {
            // The translator is created on first use and reused afterwards.
            _translator = _translator ?? new TranslatorManager();
            return _translator.Translate(phrase, Language);
        }

        /// <summary>
        /// LoginAttemps is left as it is. Menu gets a new empty list rather than null.
        /// </summary>
        public static void Logout()
        {
            ClientInformation = null;
            Token = null;
            Language = null;
            Menu = new List<MenuInfo>();
        }
    }
}

/*
 * Loads a phrase translation list once per instance, then maps a phrase and language code to the
 * matching translated text, returning the phrase unchanged when no entry or code matches.
 */
using System.Collections.Generic;
using ZalveVik.SymeRex.DAL.Client;

namespace ZalveVik.SymeRex.DAL.Translator
{
    public class TranslatorManager
    {
        private List<TranslationInfo> _translationInfo;

        public TranslatorManager()
        {
            ClientManager cm = new ClientManager();
            // The list is read once here, so later changes from ClientManager are not seen by this
            // instance.
            _translationInfo =  cm.GetTranslationDictionary();
        }

        public string Translate(string phrase, string lang)
        {
            TranslationInfo translationInfo = _getPhrase(phrase, lang);

            if(translationInfo == null) return phrase;

            switch (lang)
            {
                // "CR" returns the Ht field.
                case "CR":
                    return translationInfo.Ht;
                case "ES":
                    return translationInfo.Es;
            }

            return phrase;
        }

        private TranslationInfo _getPhrase(string phrase, string lang)
        {
            // Returns the first entry whose Phrase matches exactly and case-sensitively, or null
            // if none does.
            return _translationInfo.Find(t => t.Phrase == phrase);
        }
    }
}

/*
 * Converts a JSON array response into TranslationInfo records, each holding an id, a phrase and
 * its es and ht texts. ParseTo feeds each element to _parseJson and keeps only those that convert.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalveVik.SymeRex.SDK;
using System;
using System.Collections.Generic;

namespace ZalveVik.SymeRex.DAL.Client.Parsers
{
    internal class TranslationParser : IParserTo<List<TranslationInfo>>
    {
        public List<TranslationInfo> ParseTo(string response)
        {
            var items = new List<TranslationInfo>();

            try
            {
                // A non-array body fails this cast, and a JSON null body fails in the loop; both
                // are answered with an empty list.
                JArray array = (JArray)JsonConvert.DeserializeObject(response);

                foreach (var item in array)
                {
                    TranslationInfo translation = _parseJson(item);

                    if (translation != null)
                        items.Add(translation);
                }

                return items;
            }
            catch (Exception)
            {
                return items;
            }
        }
        private TranslationInfo _parseJson(JToken jToken)
        {
            try
            {
                TranslationInfo info = new TranslationInfo();
                info.Id = jToken.Value<int>("id");
                info.Phrase = jToken.Value<string>("phrase");
                info.Es = jToken.Value<string>("es");
                info.Ht = jToken.Value<string>("ht");

                return info;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

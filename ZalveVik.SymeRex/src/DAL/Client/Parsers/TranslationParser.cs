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
                JArray p = (JArray)JsonConvert.DeserializeObject(response);

                foreach (var item in p)
                {
                    TranslationInfo general = _parseJson(item);

                    if (general != null)
                        items.Add(general);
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

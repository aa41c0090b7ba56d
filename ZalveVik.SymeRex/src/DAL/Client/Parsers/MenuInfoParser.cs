/*
 * Reads a JSON menu entry's id, label and url into a MenuInfo; the string overload parses the text
 * and hands the token to the token overload.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZalveVik.SymeRex.DAL.Client.Info;
using System;

namespace ZalveVik.SymeRex.DAL.Client.Parsers
{
    public class MenuInfoParser : SymeRex.SDK.IParserTo<MenuInfo>
    {
        public MenuInfo ParseTo(string response)
        {
            try
            {
                return ParseTo(JToken.Parse(response));
            }
            catch (Exception)
            {
                // Malformed text returns null here, the same result the token overload gives for a
                // bad token, so callers need only one null check.
                return null;
            }
        }
        public MenuInfo ParseTo(JToken jToken)
        {
            try
            {
                return new MenuInfo
                {
                    Id = jToken.Value<int>("id"),
                    Label = jToken.Value<string>("label"),
                    Url = jToken.Value<string>("url")
                };
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

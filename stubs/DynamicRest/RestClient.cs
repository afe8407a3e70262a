// Stand-in for the DynamicRest library, which no package registry serves: only what the Google
// image finder calls. See the README's stand-ins section.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace DynamicRest
{
    /// <summary>
    /// Calling a member puts its name in the template's {operation}, adds each member of a JsonObject
    /// argument as a query parameter, GETs the URI and returns the JSON response as dynamic values.
    /// </summary>
    public class RestClient : DynamicObject
    {
        private readonly string _uriTemplate;

        public RestClient(string uriTemplate, RestClientMode mode)
        {
            // Only JSON responses are read, so the mode needs no keeping.
            _uriTemplate = uriTemplate;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            var uri = new StringBuilder(_uriTemplate.Replace("{operation}", binder.Name));
            foreach (var parameters in args.OfType<JsonObject>())
            {
                foreach (var parameter in parameters.Members)
                {
                    uri.Append(uri.ToString().Contains("?") ? "&" : "?");
                    uri.Append(Uri.EscapeDataString(parameter.Key)).Append('=').Append(Uri.EscapeDataString(Convert.ToString(parameter.Value)));
                }
            }

            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                result = ToDynamic(new JavaScriptSerializer().DeserializeObject(client.DownloadString(uri.ToString())));
            }
            return true;
        }

        private static object ToDynamic(object value)
        {
            var dictionary = value as IDictionary<string, object>;
            if (dictionary != null)
            {
                var jsonObject = new JsonObject();
                foreach (var member in dictionary)
                {
                    jsonObject.Members[member.Key] = ToDynamic(member.Value);
                }
                return jsonObject;
            }

            var array = value as object[];
            return array != null ? array.Select(ToDynamic).ToArray() : value;
        }
    }
}

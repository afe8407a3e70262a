// Stand-in for the DynamicRest library, which no package registry serves: only what the Google
// image finder calls. See the README's stand-ins section.
using System.Collections.Generic;
using System.Dynamic;

namespace DynamicRest
{
    /// <summary>
    /// A JSON object whose members are set and read by name; reading a member it lacks throws.
    /// </summary>
    public class JsonObject : DynamicObject
    {
        internal readonly Dictionary<string, object> Members = new Dictionary<string, object>();

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            return Members.TryGetValue(binder.Name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            Members[binder.Name] = value;
            return true;
        }
    }
}

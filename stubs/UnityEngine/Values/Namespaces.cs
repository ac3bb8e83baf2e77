// Stand-in for Unity's UnityEngine.Serialization and UnityEngine.SocialPlatforms namespaces (see README):
// src only names them in using directives; each holds one of its Unity types so that the namespace exists.
namespace UnityEngine.Serialization
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
        public string oldName { get; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today, Week, AllTime }
}

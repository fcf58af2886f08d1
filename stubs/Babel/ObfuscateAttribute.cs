// Stand-in for the obfuscator's marker attribute Babel.Code.ObfuscateAttribute; it marks a type
// and does nothing else.
namespace Babel.Code
{
    using System;

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class ObfuscateAttribute : Attribute
    {
        public ObfuscateAttribute(bool obfuscate)
        {
        }
    }
}

/*
 * Wraps a Siebel object as a test proxy that reports the link role, reads its enabled state from
 * the object's "IsEnabled" property, and always reports itself as showing.
 */
namespace MelleVan.Ft.Domain.Siebel
{
    public class SiebInkDataProxy : SiebelObjectProxy
    {
        public SiebInkDataProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
            : base(domain, channel, theObject)
        {
            Log("SiebInkDataProxy created:" + GetObjectClassName());
        }

        public override string GetTestObjectClassName()
        {
            return SIEBINKDATAOBJECT_CLASSNAME;
        }

        public override string GetRole()
        {
            return "Link";
        }

        public override bool IsEnabled()
        {
            // The unboxing cast throws if GetProperty yields null or a value that is not a bool.
            return (bool)GetProperty("IsEnabled");
        }

        public override bool IsShowing()
        {
            return true;
        }
        protected override object[] GetPropertyNames()
        {
            return SiebInkDataProxy.m_properties;
        }
        /// <summary>
        /// One static array serves every instance; it includes "IsEnabled", the same name that
        /// IsEnabled reads.
        /// </summary>
        private static object[] m_properties = { "ClassName", "RepositoryName", "UIName", "IsEnabled" };
    }
}

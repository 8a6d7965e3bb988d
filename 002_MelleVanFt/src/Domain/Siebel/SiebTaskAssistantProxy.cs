/*
 * Lets a test script drive a task assistant by sending the commands Start, Step, StepView, Close,
 * Done and Next to the wrapped object's ODS through Submit. Each command first casts theTestObject
 * to SiebelWrapperObject. If the cast gives null, the command logs and returns without sending
 * anything. The proxy takes no state of its own from the application: its role, enabled and
 * showing answers are fixed, and its recordable properties come from one static list.
 */
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.Siebel {
    public class SiebTaskAssistantProxy : SiebelObjectProxy {
        public SiebTaskAssistantProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
            : base(domain, channel, theObject) {
            Log("SiebTaskAssistantProxy created:" + GetObjectClassName());
        }

        /// <summary>
        /// Shared by every instance and returned as is by GetPropertyNames, so a change to an
        /// element affects all task assistant proxies.
        /// </summary>
        static object[] m_properties = { "ClassName", "RepositoryName", "UIName",
                                                      "StepCount", "TaskCount",
                                                      "ActiveStepNum", "ActiveTaskId", "ActiveTask"};
        public override string GetTestObjectClassName() {
            return SIEBTASKASSISTANTOBJECT_CLASSNAME;
        }

        public override string GetRole() {
            return "Document";
        }

        /// <summary>
        /// Answers true without asking the application, so the assistant is always treated as
        /// enabled.
        /// </summary>
        public override bool IsEnabled() {

            return true;
        }

        public override bool IsShowing() {

            return true;
        }

        /// <summary>
        /// The task index is passed through as the caller's string, unparsed, as the only argument
        /// of the remote "Start".
        /// </summary>
        public void Start(string TaskIndex) {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskAssistant::Start testObj is null. returning");
                return;
            }

            Submit(wrappedObj.ODS, "Start", new object[] { TaskIndex });
        }

        public void Step(string StepNum) {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskAssistant::Step testObj is null. returning");
                return;
            }

            Submit(wrappedObj.ODS, "Step", new object[] { StepNum });
        }

        /// <summary>
        /// Uses the same single-argument form as Step but sends the command name "StepView".
        /// </summary>
        public void StepView(string StepNum) {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskAssistant::StepView testObj is null. returning");
                return;
            }

            Submit(wrappedObj.ODS, "StepView", new object[] { StepNum });
        }

        public void Close() {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskAssistant::Close testObj is null. returning");
                return;
            }

            // Close, Done and Next send a null argument array rather than an empty one.
            Submit(wrappedObj.ODS, "Close", null);
        }

        public void Done() {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskAssistant::Done testObj is null. returning");
                return;
            }

            Submit(wrappedObj.ODS, "Done", null);
        }

        public void Next() {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskAssistant::Next testObj is null. returning");
                return;
            }

            Submit(wrappedObj.ODS, "Next", null);
        }

        protected override object[] GetPropertyNames() {
            return m_properties;
        }
    }
}

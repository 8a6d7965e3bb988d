/*
 * Represents the task pane. Its children are task links built from the tasks the pane reports.
 * GetChildren reads the TaskCount property and fetches each task name with GetTaskByIndex. It
 * appends a SiebTaskLink wrapper for each name and returns proxies for them. If a task name
 * matches the active control name, only that one link is returned. The remaining methods forward
 * pane commands (Close, GotoInbox, Start) and index lookups to the wrapped object's ODS. These
 * return -1 or null when the wrapper is missing or the reply is null.
 */
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.Siebel {
    public class SiebTaskUIPaneProxy : SiebelObjectProxy {
        public SiebTaskUIPaneProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
            : base(domain, channel, theObject) {
            Log("SiebTaskUIPaneProxy created:" + GetObjectClassName());
        }
        /// <summary>
        /// Static and shared by all instances; GetPropertyNames returns this same array.
        /// </summary>
        static object[] m_properties = { "ClassName", "RepositoryName", "UIName",
                                                      "StepCount", "TaskCount",
                                                     "ActiveTask"};
        public override string GetTestObjectClassName() {
            return SIEBTASKUIPANEOBJECT_CLASSNAME;
        }

        public override string GetRole() {
            return "ScrollPane";
        }

        public override bool IsEnabled() {

            return true;
        }

        public override bool IsShowing() {

            return true;
        }

       public override ProxyTestObject[] GetChildren()
		{
			int i =0;
			string Temp=null;
			int childrenCount=0;
			try
			{
				// Convert.ToInt32 gives 0 for a null property. A value it cannot convert throws,
				// and the catch leaves the count at 0, giving an empty child array.
				childrenCount =System.Convert.ToInt32(GetProperty("TaskCount"));
			}
			catch(System.Exception)
			{
				debug.Error("Failure to get task of TaskUIPane");
			}
			
			ProxyTestObject[] children = new ProxyTestObject[childrenCount];
			
			SiebelWrapperObject wrappedParent = theTestObject as SiebelWrapperObject;
			// Read once before the loop; each task name is compared with this value.
			string strActiveControlName = GetActiveControlName();
			for(;i<childrenCount;i++)
			{
				Temp=GetTaskByIndex(i);
				// Appended before the null check, so a child wrapper is added even when the task
				// name is null.
				SiebelWrapperObject child = SiebelWrapperObject.AppendChild(wrappedParent,"SiebTaskLink",Temp);
                if(Temp!=null)
                {
                    // Example: TaskCount 3 with tasks X, Y and Z, where Y is active. X is stored
                    // at index 0, then Y matches, and the result is replaced by the one-element
                    // array [Y]. With no match, all three are returned in order.
                    if(Temp.Equals(strActiveControlName))
                    {
                        children = null;
                        children = new ProxyTestObject[1];
                        children[0] = domain.GetProxy(child);                        
                        break;
                    }
                }
				children[i] = domain.GetProxy(child);
			}
			
			return children;
		}

        public void Close() {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskUIPane::Close testObj is null. returning");
                return;
            }

            Submit(wrappedObj.ODS, "Close", null);
        }

        public void GotoInbox() {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskUIPane::Close testObj is null. returning");
                return;
            }

            Submit(wrappedObj.ODS, "GotoInbox", null);
        }

        /// <summary>
        /// Both the task name and the group are sent unchanged as the two arguments of the remote
        /// "Start".
        /// </summary>
        public void Start(string TaskName, string TaskGroup) {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;
            GetHTMLId();
            if (null == wrappedObj) {
                Log("SiebTaskUIPane::Start testObj is null. returning");
                return;
            }

            Submit(wrappedObj.ODS, "Start", new object[] { TaskName,TaskGroup});
        }

        public int GetClassCount(string ClassName) {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskUIPane::GetClassCount testObj is null. returning");
                return -1;
            }

            object val = Submit(wrappedObj.ODS, "GetClassCount", new object[] { ClassName });
   
			if (val == null) {
				return -1;
			}
			
			return (int)val;
        }

        public string GetRepositoryNameByIndex(string ClassName, int Index) {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskUIPane::GetRepositoryNameByIndex testObj is null. returning");
                return null;
            }

            object val = Submit(wrappedObj.ODS, "GetRepositoryNameByIndex", new object[] { ClassName, Index });
            
			if (val == null) {
				return null;
			}
			
			return (string)val;
        }

        /// <summary>
        /// Sends the index unchecked; null comes back for a missing wrapper or a null reply.
        /// </summary>
        public string GetTaskByIndex(int TaskIndex) {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskUIPane::GetRepositoryNameByIndex testObj is null. returning");
                return null;
            }

            object val = Submit(wrappedObj.ODS, "GetTaskByIndex", new object[] { TaskIndex });
            
			if (val == null) {
				return null;
			}
			
			return (string)val;
        }

        /// <summary>
        /// Same pattern as GetTaskByIndex, but the remote command is "GetStepByIndex".
        /// </summary>
        public string GetStepByIndex(int TaskIndex) {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskUIPane::GetRepositoryNameByIndex testObj is null. returning");
                return null;
            }

            object val = Submit(wrappedObj.ODS, "GetStepByIndex", new object[] { TaskIndex });
            
			if (val == null) {
				return null;
			}
			
			return (string)val;
        }
        protected override object[] GetPropertyNames() {
            return m_properties;
        }
    }
}

using System;
using System.Collections;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Object.Interfaces.CodeDom;

namespace MelleVan.Ft.Domain.Siebel
{
	/// <summary>
	/// Proxy for a view. Its children are the base children plus any applet the view reports by
	/// repository name that is not already among them.
	/// </summary>
	public class SiebViewProxy : SiebelObjectProxy
	{
		/// <summary>
		/// The same static array is returned by every call to GetPropertyNames, so writing into it
		/// changes it for all view proxies.
		/// </summary>
		private static object[] m_properties = new object[] { "ClassName", "RepositoryName", "UIName" };

		public SiebViewProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
			: base(domain, channel, theObject)
		{
			Log ("SiebViewProxy created:" + GetObjectClassName());
		}
		
		public override string GetTestObjectClassName()
		{
			return SIEBVIEWOBJECT_CLASSNAME;
		}

		// View object is yet to be supported. For now we don't have any info
		// regarding its enabled state and visible state.
		// For now assume that the view would always be enabled and showing.
		public override bool IsEnabled()
		{
			return true;
		}

		// View object is yet to be supported. For now we don't have any info
		// regarding its enabled state and visible state.
		// For now assume that the view would always be enabled and showing.
		public override bool IsShowing()
		{
			return true;
		}

		public override ProxyTestObject[] GetChildren()
		{
			// Get all the children of this proxy
			ProxyTestObject[] baseChildren = base.GetChildren();

			// Add these objects to the arraylist to be returned as the result
			ArrayList list = new ArrayList(baseChildren);

			// Get the number of applets in the view class
			int count = GetClassCount("SiebViewApplets");

			// GetClassCount returns -1 when there is no wrapper or no reply, so this loop does not
			// run and only the base children are returned.
			for (int i = 0; i < count; i++)
			{
				string repName = this.GetRepositoryNameByIndex("SiebViewApplets", i);

				if (repName != null)
				{
					// Check whether the object with the given name exists in the list
					bool found = false;
					// Matching is by repository name only. A base child with a null name never
					// matches, and the scan continues after a match.
					for (int j = 0; j < baseChildren.Length; j++)
					{
						string childName = ((SiebelObjectProxy) baseChildren[j]).GetRepositoryName();

						if (childName != null && childName.Equals(repName))
						{
							found = true;
						}
					}

					// Add to the list only if it has not been found already
					if (!found)
					{
						// AppendChild may return null; such applets are skipped rather than added
						// as null entries.
						SiebelWrapperObject wrapperObject =
							SiebelWrapperObject.AppendChild((SiebelWrapperObject) theTestObject, "SiebViewApplets", repName);

						if (wrapperObject != null)
						{
							ProxyTestObject testObject = domain.GetProxy(wrapperObject);
							list.Add(testObject);
						}
					}
				}
			}

			return (ProxyTestObject[]) list.ToArray(typeof(ProxyTestObject));
		}

		public int GetClassCount(string ClassName)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebView::GetClassCount testObj is null. returning");
				// -1 means the count is unavailable. A caller looping up to the count then treats
				// it as zero.
				return -1;
			}

			string odsName = wrapper.ODS;
			string methodName = ("GetClassCount");

			object count = Submit(odsName, methodName, ClassName);

			if (count == null)
			{
				return -1;
			}

			// Unboxing requires the reply to be a boxed int; any other type throws
			// InvalidCastException.
			return (int)count;
		}

		public string GetRepositoryNameByIndex(string ClassName, int Index)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebView::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}

			string odsName = wrapper.ODS;
			string methodName = ("GetRepositoryNameByIndex");

			object name = Submit(odsName, methodName, ClassName, Index);

			if (name == null)
			{
				return null;
			}

			return (string) name;
		}

		public string GetRepositoryName(string ClassName, string UIName)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebView::GetRepositoryName testObj is null. returning");
				return null;
			}

			string odsName = wrapper.ODS;
			string methodName = ("GetRepositoryName");

			object name = Submit(odsName, methodName, ClassName, UIName);

			if (name == null)
			{
				return null;
			}

			return (string) name;
		}

		public int AppletCount()
		{
			string siebelVersion = SiebelWrapperObject.GetVersion();

			// Versions whose comparison with siebel77Version is zero or less are rejected before
			// anything is submitted.
			if (compareVersion(siebelVersion, siebel77Version) <= 0)
			{
				throw new SiebelInvalidMethodException(
					string.Format("AppletCount() API is supported only " +
						"from Siebel 7.8 onwards for SiebView Control"));
			}

			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebView::GetRepositoryName testObj is null. returning");
				return -1;
			}

			object count = base.Submit(
				wrapper.ODS, "AppletCount", null);

			// A null reply gives -1, the same result as a missing wrapper.
			if (count == null)
			{
				return -1;
			}
			else
			{
				return (int) count;
			}
		}

		public string ActiveApplet()
		{
			string siebelVersion = SiebelWrapperObject.GetVersion();

			if (compareVersion(siebelVersion, siebel77Version) <= 0)
			{
				throw new SiebelInvalidMethodException(
					string.Format("ActiveApplet() API is supported only " +
						"from Siebel 7.8 onwards for SiebView Control"));
			}

			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebView::GetRepositoryName testObj is null. returning");
				return null;
			}

			object name = base.Submit(
				wrapper.ODS, "ActiveApplet", null);

			if (name == null)
			{
				return null;
			}
			else
			{
				return (string) name;
			}
		}

		protected override object[] GetPropertyNames()
		{
			return m_properties;
		}
	}
}

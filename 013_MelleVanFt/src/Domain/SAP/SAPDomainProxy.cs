using Interop.SAPScripting;
using System;
using System.Collections;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Log;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;
using MelleVan.Ft.Value.Property;
using SAPScripting = global::Interop.SAPScripting;
using MethodInfo = MelleVan.Ft.Value.MethodInfo;

namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	///  Implements a proxy object that represents the SAP Domain
	/// </summary>
	public class SAPDomainProxy : DomainProxy
	{
		/// <summary>
		/// The same domain passed to the base is kept here with its SAP type, so the forwarding
		/// calls below need no cast.
		/// </summary>
		private SAPTestDomainImplementation theSAPDomain = null;
		public SAPDomainProxy(SAPTestDomainImplementation theDomain) : base(theDomain)
		{
			theSAPDomain = theDomain;
		}
		
		/// <summary>
		/// The domain itself exposes no test data types, so null is returned instead of a table.
		/// </summary>
		public override Hashtable GetTestDataTypes()
		{
			return null;
		}

		public override ITestData GetTestData(string testDataType)
		{
			return null;
		}

		public override ITestData UpdateTestData(string testDataType, ITestData testData)
		{
			// nothing can be done here
			return testData;
		}

		public override Hashtable GetRecognitionProperties()
		{
			return null;
		}
		

		/// <summary>
		/// The domain has no recognition properties, so every weight lookup reports the name as not
		/// found.
		/// </summary>
		public override int GetRecognitionPropertyWeight(string propertyName)
		{
			throw new PropertyNotFoundException(propertyName);
		}

		public override Hashtable GetProperties()
		{
			// no device properties currently implemented
			return null;
		}

		public override Hashtable GetStandardProperties()
		{
			// no standard device properties currently implemented
			return null;
		}

		/// <summary>
		/// No domain-level properties exist, so any name is reported as not found.
		/// </summary>
		public override object GetProperty(string propertyName)
		{
			throw new PropertyNotFoundException(propertyName);
		}

		/// <summary>
		/// Domain properties are read-only, so every set attempt throws whatever the name.
		/// </summary>
		public override void SetProperty(string propertyName, object Value) 
		{
			throw new PropertyAccessException(Message.Fmt("windomainproxy.setproperty"));
		}

		public override bool ShouldBeMapped()
		{
			// The domain object is not expected to be asked whether it should be mapped, and
			// reaching this point throws.
			throw new System.ApplicationException("NetDomainProxy.shouldBeMapped was called?");
		}
		
		/// <summary>
		///  Retrieve the Domain Proxy Method Specification defined by
		///  the Domain Generator based on an XML Metadata (.mdl) file
		/// </summary>
		/// <returns>The proxy method specification</returns>
		public MethodSpecification GetProxyEvents()
		{
			return (theSAPDomain.GetProxyEvents());
		}

		/// <summary>
		///  Domain callback when ready to record
		/// </summary>
		public override void PrepareDomainsForRecording()
		{
			// The recording and stop callbacks pass straight through to the domain implementation.
			theSAPDomain.PrepareDomainsForRecording();
		}

		/// <summary>
		///  Domain callback to tell h2nt that it wants to stop
		/// </summary>
		public override void PrepareToStop()
		{
			theSAPDomain.PrepareToStop();
		}

		/// <summary>
		///  Domain callback to tell h2nt that it is ready to stop
		/// </summary>
		public override void ReadyToStop()
		{
			theSAPDomain.ReadyToStop();
		}
	}
}

/*
 * Exposes a live SAP GUI connection to the test framework as a proxy. GetProperties and
 * GetNonValueProperties add the connection's own names to the base tables. GetProperty answers
 * those names straight from the wrapped GuiConnection and passes any other name to the base class,
 * and SetProperty refuses writes to them. The Sessions value is turned into proxies obtained from
 * the domain, so sessions can be handled like other test objects.
 */
using System;
using System.Collections;
using Interop.SAPScripting;
using MelleVan.Ft;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.SAP
{
	using Object = System.Object;
	public class SAPGuiConnectionProxy :  SAPGuiContainerProxy
	{
		#region Attribute Fields
		protected const string PROPERTY_SESSIONS = "Sessions";
		protected const string PROPERTY_DISABLEDBYSERVER = "DisabledByServer";
		protected const string PROPERTY_DESCRIPTION = "Description";
		protected const string PROPERTY_CONNECTIONSTRING = "ConnectionString";
		#endregion

		#region Construction
		public SAPGuiConnectionProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                    base(domain, channel, theTestObject)
		{
		}

		#endregion

		public override Hashtable  GetProperties()
		{
			Hashtable props = (Hashtable) base.GetProperties();

			// Hashtable.Add throws if the base table already holds a key, so these names must stay
			// distinct from the base class's properties.
			props.Add(PROPERTY_DISABLEDBYSERVER, GetPropertyInternal(PROPERTY_DISABLEDBYSERVER));
			props.Add(PROPERTY_DESCRIPTION, GetPropertyInternal(PROPERTY_DESCRIPTION));
			props.Add(PROPERTY_CONNECTIONSTRING, GetPropertyInternal(PROPERTY_CONNECTIONSTRING));			
		
			return props;
		}

		public override Hashtable GetNonValueProperties()
		{
			Hashtable ht = (Hashtable) base.GetNonValueProperties();
			// Sessions is listed among the non-value properties, because its value is an array of
			// proxy objects rather than a scalar.
			ht.Add(PROPERTY_SESSIONS, GetPropertyInternal(PROPERTY_SESSIONS));
			return ht;
		}

		public override Object GetProperty(string propertyName)
		{			
			Object result = null;
			switch (propertyName) 
			{
				case PROPERTY_SESSIONS:
 
                    		// Each session is wrapped by domain.GetProxy on this proxy's channel;
                    		// a connection with no sessions yields an empty array, not null.
                    		GuiComponentCollection col = ((GuiConnection)theTestObject).Sessions;
			        ProxyTestObject[] testObjectCol = new ProxyTestObject[col.Length];

			        for (int i=0; i<col.Length; i++)
				        testObjectCol[i] = domain.GetProxy(col.ElementAt(i), GetChannel());
					
			        result = testObjectCol;
					break;                       
				
				case PROPERTY_DISABLEDBYSERVER:
					result = ((GuiConnection)theTestObject).DisabledByServer;
					break;

				case PROPERTY_DESCRIPTION:
					result = ((GuiConnection)theTestObject).Description;
					break;
				
				case PROPERTY_CONNECTIONSTRING:
					result = ((GuiConnection)theTestObject).ConnectionString;
					break;
		
				default:
					result = base.GetProperty(propertyName);
					break;

			}
			
			return result;
		}

		public override void SetProperty(string propertyName, object val)
		{			
			switch (propertyName) 
			{
				case PROPERTY_SESSIONS:
				case PROPERTY_DISABLEDBYSERVER:
				case PROPERTY_DESCRIPTION:
				case PROPERTY_CONNECTIONSTRING:
			 		// All four connection properties are read-only here; the exception message is
			 		// the object class name and the property name joined by a dot.
			 		throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));
				default:
					base.SetProperty(propertyName, val);
					break;
			}
		}
		public override string GetTestObjectClassName()
		{
			return "SAPGuiConnectionTestObject";
		}
		/// <summary>
		/// The session id goes straight to the connection; nothing here checks it against the
		/// connection's sessions.
		/// </summary>
		public void CloseSession(string sessionId)	
		{
			((GuiConnection)theTestObject).CloseSession(sessionId);		
		}
	}
}

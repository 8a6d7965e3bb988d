/*
 * Wraps a SAP GUI scripting application object as a test-object proxy and adds application-level
 * properties (version parts, visual design, history flag, connections, utils) to the container
 * proxy's property tables. GetProperty picks a value by name from the wrapped object, hands any
 * other name to the container base, and passes every result through ConvertProperty. SetProperty
 * allows only HistoryEnabled to be written. The connection-opening methods turn the returned
 * scripting connection into a proxy through the domain, using this proxy's channel.
 */
using Interop.SAPScripting;
using System;
using System.Collections;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	/// Summary description for SAPGuiApplicationProxy.
	/// </summary>
	public class SAPGuiApplicationProxy : SAPGuiContainerProxy
	{
		public SAPGuiApplicationProxy(SAPTestDomainImplementation domain,
			IChannel channel,
			object theTestObject) : 
				base(domain, channel, theTestObject)
		{
		}

		#region Constants
		protected const string PROPERTY_CONNECTIONS		= "Connections";
		protected const string PROPERTY_MAJORVERSION	= "MajorVersion";
		protected const string PROPERTY_REVISION		= "Revision";
		protected const string PROPERTY_PATCHLEVEL		= "Patchlevel";
		protected const string PROPERTY_MINORVERSION	= "MinorVersion";
		protected const string PROPERTY_NEWVISUALDESIGN	= "NewVisualDesign";
		protected const string PROPERTY_UTILS			= "Utils";
		protected const string PROPERTY_HISTORYENABLED	= "HistoryEnabled";
		#endregion

		public override Hashtable GetProperties()
		{
			Hashtable returnValue = base.GetProperties();
			// GetPropertyInternal logs any exception and yields null, so one failing property
			// leaves a null entry instead of aborting the table; these keys differ from the base
			// table's, which matters because Hashtable.Add throws on a duplicate key.
			returnValue.Add(PROPERTY_MAJORVERSION,		GetPropertyInternal(PROPERTY_MAJORVERSION));
			returnValue.Add(PROPERTY_REVISION,			GetPropertyInternal(PROPERTY_REVISION));
			returnValue.Add(PROPERTY_PATCHLEVEL,		GetPropertyInternal(PROPERTY_PATCHLEVEL));
			returnValue.Add(PROPERTY_MINORVERSION,		GetPropertyInternal(PROPERTY_MINORVERSION));
			returnValue.Add(PROPERTY_NEWVISUALDESIGN,	GetPropertyInternal(PROPERTY_NEWVISUALDESIGN));
			returnValue.Add(PROPERTY_HISTORYENABLED,	GetPropertyInternal(PROPERTY_HISTORYENABLED));

			return(returnValue);
		}


		public override Hashtable GetNonValueProperties()
		{
			Hashtable returnValue = base.GetNonValueProperties();
			// The base table already holds Parent and Children; connections and the utils object
			// are listed here because they are objects, not plain values.
			returnValue.Add(PROPERTY_CONNECTIONS,		GetPropertyInternal(PROPERTY_CONNECTIONS));
			returnValue.Add(PROPERTY_UTILS,				GetPropertyInternal(PROPERTY_UTILS));
			return(returnValue);
		}
		
		public override object GetProperty(string propertyName)
		{		
			object returnValue = null;

			switch(propertyName) 
			{
				case PROPERTY_CONNECTIONS:
				{
					GuiComponentCollection connections = ((_Dsapfewse)(GuiApplication)theTestObject).Connections;
					// The proxy array has the collection's length, and each slot i holds the
					// domain's proxy for element i on this proxy's channel, so order is kept.
					ProxyTestObject[] proxyConnections = new ProxyTestObject[connections.Length];
					for(int i=0; i < proxyConnections.Length; i++) 
					{
						proxyConnections[i] = domain.GetProxy(connections.ElementAt(i), GetChannel()); 
					}
					returnValue = proxyConnections;
					break;
				}

				case PROPERTY_MAJORVERSION:
					returnValue = ((_Dsapfewse)(GuiApplication)theTestObject).MajorVersion;
					break;

				case PROPERTY_REVISION:
					returnValue = ((_Dsapfewse)(GuiApplication)theTestObject).Revision;
					break;

				case PROPERTY_PATCHLEVEL:
					returnValue = ((_Dsapfewse)(GuiApplication)theTestObject).Patchlevel;
					break;
				
				case PROPERTY_MINORVERSION:
					returnValue = ((_Dsapfewse)(GuiApplication)theTestObject).MinorVersion;
					break;

				case PROPERTY_NEWVISUALDESIGN:
					returnValue = ((_Dsapfewse)(GuiApplication)theTestObject).NewVisualDesign;
					break;

                case PROPERTY_UTILS:
                    returnValue = ((_Dsapfewse)(GuiApplication)theTestObject).Utils;
                    break;

				case PROPERTY_HISTORYENABLED:
					returnValue = ((_Dsapfewse)(GuiApplication)theTestObject).HistoryEnabled;
					break;

				default:
					// try container holder
					returnValue = base.GetProperty(propertyName);
					break;
			}

			// Every branch ends here: ConvertProperty returns null for null and returns the value
			// unchanged when no converter is registered for its type.
			return ConvertProperty(returnValue);
		}


		public override void SetProperty(string propertyName, object val)
		{	
			switch(propertyName) 
			{
				case PROPERTY_CONNECTIONS:
				case PROPERTY_MAJORVERSION:
				case PROPERTY_REVISION:
				case PROPERTY_PATCHLEVEL:
				case PROPERTY_MINORVERSION:
				case PROPERTY_NEWVISUALDESIGN:
				// HistoryEnabled is the only application property missing from this list, so it is
				// the only one that can be written.
				case PROPERTY_UTILS:
					//can't set these
					throw new PropertyAccessException(
						string.Format("{0}.{1}", GetObjectClassName(), propertyName));

				case PROPERTY_HISTORYENABLED:
					((_Dsapfewse)(GuiApplication)theTestObject).HistoryEnabled = Boolean.Parse(val.ToString());
					break;
				default:
					//try container
					base.SetProperty(propertyName, val);
					break;
					
			}
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiApplicationTestObject";
		}

		public SAPGuiConnectionProxy OpenConnection(string description, bool inSync, bool raiseOnFail)
		{
			SAPGuiConnectionProxy retVal = null;
			GuiConnection connObject = ((_Dsapfewse)(GuiApplication)theTestObject).OpenConnection(description, inSync, raiseOnFail);

			// A null connection returns null without asking the domain; the 'as' cast also gives
			// null if the domain's proxy is not a SAPGuiConnectionProxy.
			if (connObject != null)
			{
				retVal = domain.GetProxy(connObject, GetChannel()) as SAPGuiConnectionProxy;
			}

			return retVal;
		}

		/// <summary>
		/// Open new connection by specifying the connection string
		/// </summary>
		/// <param name="connectionString">connection description</param>
		/// <param name="inSync">true, if we need to be in synchronous call mode. Usually false for scripting engine.</param>
		/// <param name="raiseOnFail">If true, EOpenConnectionFailure is raised</param>
		/// <returns>The proxy of the opened connection, or null</returns>
		public SAPGuiConnectionProxy OpenConnectionByConnectionString(string connectionString, bool inSync, bool raiseOnFail)
		{
			SAPGuiConnectionProxy retVal = null;
			// Same flow as OpenConnection, except that the scripting object is given a connection
			// string instead of a description.
			GuiConnection connObject = ((_Dsapfewse)(GuiApplication)theTestObject).OpenConnectionByConnectionString(connectionString, inSync, raiseOnFail);

			if (connObject != null)
			{
				retVal = domain.GetProxy(connObject, GetChannel()) as SAPGuiConnectionProxy;
			}

			return retVal;
		}

		public bool AddHistoryEntry(string fieldName, string val)
		{
			// The scripting object's boolean result is returned unchanged.
			return((GuiApplication)theTestObject).AddHistoryEntry(fieldName, val);
		}

		public bool DropHistory()
		{
			return((GuiApplication)theTestObject).DropHistory();
		}
	}
}

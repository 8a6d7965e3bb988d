/*
 * Exposes SAP GUI combo boxes to recording, verification and playback. The selected entry is read
 * through the typed GuiComboBox interop properties Key, Value and Required. The full lists of
 * entry keys and values are gathered by late-bound reflection over the Entries collection and
 * reported as non-value properties. Test data offers the values of all entries and the value
 * currently shown, and SetKey and SetValue choose an entry by invoking the control's property
 * setters by name.
 */
using System;
using System.Collections;
using System.Reflection;
using Interop.SAPScripting;

using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.SAP
{
	using Object = System.Object;
	public class SAPGuiComboBoxProxy : SAPGuiVComponentProxy
	{
		protected const string PROPERTY_KEYS	= "Keys";
		protected const string PROPERTY_VALUES	= "Values";
		protected const string PROPERTY_KEY		= "Key";
		protected const string PROPERTY_VALUE	= "Value";
		protected const string PROPERTY_REQUIRED= "Required";
		protected const string TESTDATA_LIST	= "list";
		protected const string TESTDATA_SELECTED= "selected";

		protected readonly string TESTDATA_LIST_DESCRIPTION = Message.Fmt("sap.control.datavp_list");
		protected readonly string TESTDATA_SELECTED_DESCRIPTION = Message.Fmt("sap.combobox.datavp_listselected");

		public SAPGuiComboBoxProxy(SAPTestDomainImplementation domain, IChannel channel, Object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiComboBoxTestObject";
		}

		public override string GetRole()
		{
			return "ComboBox";
		}

		public override string GetDescriptiveName()
		{
			// The component name is preferred; a null or empty name falls back to the object class
			// name, and the result is then passed through ProxyUtilities.GetIdentifier with 128.
			String desc = (String)GetPropertyInternal(PROPERTY_NAME);
			if ((desc == null) || (desc.Length == 0))
			{
				desc = GetObjectClassName();
			}
			
			return ProxyUtilities.GetIdentifier(desc, 128);
		}
		
		public override Hashtable GetProperties()
		{
			Hashtable hashtable = base.GetProperties();
			// These three reflect the current selection and are reported as value properties.
			hashtable.Add(PROPERTY_KEY, GetPropertyInternal(PROPERTY_KEY));
			hashtable.Add(PROPERTY_VALUE, GetPropertyInternal(PROPERTY_VALUE));
			hashtable.Add(PROPERTY_REQUIRED, GetPropertyInternal(PROPERTY_REQUIRED));
			return hashtable;
		}

		public override Hashtable GetNonValueProperties()
		{
			Hashtable hashtable = base.GetNonValueProperties();
			// The full key and value lists are reported as non-value properties, apart from the
			// selection.
			hashtable.Add(PROPERTY_KEYS, GetPropertyInternal(PROPERTY_KEYS));
			hashtable.Add(PROPERTY_VALUES, GetPropertyInternal(PROPERTY_VALUES));
			return hashtable;
		}

		public override Object GetProperty(string propertyName)
		{
			switch (propertyName)
			{
				case PROPERTY_KEY:
					// The three selection properties are read from the typed interop object and
					// converted; Keys and Values come from the reflection helpers and are returned
					// without ConvertProperty.
					return ConvertProperty(((GuiComboBox)theTestObject).Key);
				case PROPERTY_VALUE:
					return ConvertProperty(((GuiComboBox)theTestObject).Value);
				case PROPERTY_REQUIRED:
					return ConvertProperty(((GuiComboBox)theTestObject).Required);
				case PROPERTY_KEYS:
					return GetKeys();
				case PROPERTY_VALUES:
					return GetValues();
			}
			return base.GetProperty(propertyName);
		}

		/// <summary>
		/// Chooses the entry with this key (SetKey) or this value (SetValue).
		/// </summary>
		public void SetKey(string key)
		{
			Invoke("set_Key", null, new Object[] { key });
		}

		public void SetValue(string value)
		{
			Invoke("set_Value", null, new Object[] { value });
		}

		private string[] GetKeys()
		{
			string[] keys = null;
			try
			{
				// Entries is fetched by late binding, and each entry is then reached with
				// ElementAt(i) for i from 0 to Count - 1.
				GuiComponentCollection entries = (GuiComponentCollection) theTestObject.GetType().InvokeMember("Entries", BindingFlags.GetProperty, null, theTestObject, null);
				int numEntries = ((ISapCollectionTarget) entries).Count;
				keys = new string[numEntries];
				
				for (int i = 0; i < numEntries; i++)
				{
					object entry = entries.GetType().InvokeMember("ElementAt", BindingFlags.InvokeMethod, null, entries, new object[] {i});
					object key = entry.GetType().InvokeMember(PROPERTY_KEY, BindingFlags.GetProperty, null, entry, null);
					// An entry whose Key is not a string is stored as null.
					keys[i] = key as string;
				}
			}
			catch (System.Exception e)
			{
				// Errors are logged, not thrown. If the failure came before the array was made,
				// the result is null; otherwise it is the array with unread slots left null.
				debug.Error("Exception getting combo values: " + e.ToString());
			}

			return keys;
		}

		private string[] GetValues()
		{
			string[] values = null;
			try
			{
				GuiComponentCollection entries = (GuiComponentCollection) theTestObject.GetType().InvokeMember("Entries", BindingFlags.GetProperty, null, theTestObject, null);
				int numEntries = ((ISapCollectionTarget) entries).Count;
				values = new string[numEntries];
				
				for (int i = 0; i < numEntries; i++)
				{
					object entry = entries.GetType().InvokeMember("ElementAt", BindingFlags.InvokeMethod, null, entries, new object[] {i});
					// Same walk as GetKeys, but reading each entry's Value.
					object value = entry.GetType().InvokeMember(PROPERTY_VALUE, BindingFlags.GetProperty, null, entry, null);
					values[i] = value as string;
				}
			}
			catch (System.Exception e)
			{
				debug.Error("Exception getting combo values: " + e.ToString());
			}

			return values;
		}

		public override Hashtable GetTestDataTypes()
		{
			// Uses a fresh table, so base test data types are not offered for combo boxes.
			Hashtable types = new HashtableEx();
			types.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
			types.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
			return types;
		}

		/// <summary>
		/// list: the values of all entries, in order; selected: the value shown.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{
			switch (testDataType)
			{
				case TESTDATA_LIST:
					return new TestDataList(new TestDataElementList(GetValues()));
				case TESTDATA_SELECTED:
					// The selected data is a one-element list holding the displayed Value.
					return new TestDataList(new TestDataElementList(new object[] { GetPropertyInternal(PROPERTY_VALUE) }));
			}
			return base.GetTestData(testDataType);
		}
	}
}

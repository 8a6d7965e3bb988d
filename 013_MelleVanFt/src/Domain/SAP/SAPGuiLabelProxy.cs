/*
 * Presents a SAP GUI label as a component proxy that reports the text test-object class.
 * MaxLength, Numerical, CaretPosition and Highlighted are fetched by submitting a getproperty
 * request that names the property and converting the reply, and GetProperties adds them to the
 * full property table. Recognition properties and weights come from RecognitionAttributesManager,
 * with a fallback over the wrapped object's base types. The caret is moved by invoking the
 * property setter by name, and setting the text always throws.
 */
using System;
using System.Collections;
using MelleVan.Ft;
using MelleVan.Ft.Network;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Library;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.SAP
{
    /// <summary>
    /// Maps to a SAPGuiLabel test object.
    /// </summary>
    /// <remarks>
    /// This proxy is created for a SAP label (oject id = "lbl").
    /// A label does not have an object ID provided by SAP. Therefore mapping
    /// is based on the labels associated container object and the label text.
    /// </remarks>
    /// 
    public class SAPGuiLabelProxy : SAPGuiVComponentProxy
    {
        protected const String PROPERTY_MAXLENGTH = "MaxLength";
        protected const String PROPERTY_NUMERICAL = "Numerical";
        protected const String PROPERTY_CARETPOSITION = "CaretPosition";
        protected const String PROPERTY_HIGHLIGHTED = "Highlighted";

        public SAPGuiLabelProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain,channel, theTestObject)
        {
        }


        /// <summary>
        /// Labels report the text test-object class rather than a label-specific one.
        /// </summary>
        public override string GetTestObjectClassName()
        {
            return "SAPGuiTextTestObject";
        }

        public override string GetRole()
        {
            return "Label";
        }

        /// <see cref="ObjectProxy.GetRecognitionProperties"/>
        public override Hashtable GetRecognitionProperties()
        {
            String testDomainName = ((TestDomain)domain).GetName();
            // Looks up the class name first, then each .NET base type of the wrapped object by
            // full name, and uses the first map found. Its keys become the properties that are
            // read, and keys whose property is not found are dropped from the result.
            Hashtable recognitionAttrMap = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), testDomainName);

            if (recognitionAttrMap == null)
            {
                Type type = theTestObject.GetType();
                for (Type superType = type.BaseType; superType != null; superType = superType.BaseType)
                {
                    recognitionAttrMap = RecognitionAttributesManager.GetRecognitionAttributes(superType.FullName, testDomainName);
                    if (recognitionAttrMap != null)
                        break;
                }
                if (recognitionAttrMap == null)
                    throw new RecognitionAttributesManagerException("Recognition Attributes of class " + GetObjectClassName() + " are not found");
            }

            HashtableEx res = new HashtableEx();
            foreach (String key in recognitionAttrMap.Keys)
            {
                try
                {
                    res.Put(key, GetProperty(key));
                }
                catch (PropertyNotFoundException) { }
            }
            return res;
        }

        public override int GetRecognitionPropertyWeight(String propertyName)
        {
            // A blank name gives 0. Otherwise the stored weight string is parsed, so "50" yields
            // 50, and a missing or blank weight throws RecognitionAttributesManagerException.
            if (propertyName == null || propertyName.Trim().Length == 0)
                return 0;

            String testDomainName = ((TestDomain)domain).GetName();
            Hashtable recognitionAttrMap = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), testDomainName);

            if (recognitionAttrMap == null)
            {
                Type type = theTestObject.GetType();
                for (Type superType = type.BaseType; superType != null; superType = superType.BaseType)
                {
                    recognitionAttrMap = RecognitionAttributesManager.GetRecognitionAttributes(superType.FullName, testDomainName);
                    if (recognitionAttrMap != null)
                        break;
                }
                if (recognitionAttrMap == null)
                    throw new RecognitionAttributesManagerException("Unable to find the recognition properties of class" + GetObjectClassName() + propertyName + " properties weight");
            }

            String attrValue = (String)recognitionAttrMap[propertyName];
            if (attrValue != null && attrValue.Trim().Length > 0)
                return int.Parse(attrValue);

            throw new RecognitionAttributesManagerException("Unable to find the recognition properties for class" + GetObjectClassName() + propertyName + " properties weight");
        }

       
        /// <see cref="ObjectProxy.GetProperties" />
        public override Hashtable GetProperties()
        {
            // Hashtable.Add throws on duplicate keys, so the base table must not already contain
            // these four names.
            Hashtable properties = base.GetProperties();
            properties.Add(PROPERTY_MAXLENGTH, GetPropertyInternal(PROPERTY_MAXLENGTH));
            properties.Add(PROPERTY_NUMERICAL, GetPropertyInternal(PROPERTY_NUMERICAL));
            properties.Add(PROPERTY_CARETPOSITION, GetPropertyInternal(PROPERTY_CARETPOSITION));
            properties.Add(PROPERTY_HIGHLIGHTED, GetPropertyInternal(PROPERTY_HIGHLIGHTED));
            return properties;
        }
        /// <summary>
        /// MaxLength, Numerical, CaretPosition and Highlighted are read from the label by name.
        /// </summary>
        public override object GetProperty(String propertyName)
        {
            // These four are fetched through Submit on every call, with nothing cached. Any other
            // name, null included, matches no case and falls through to the base class.
            switch (propertyName)
            {
                case PROPERTY_MAXLENGTH:
                case PROPERTY_NUMERICAL:
                case PROPERTY_CARETPOSITION:
                case PROPERTY_HIGHLIGHTED:
                    return ConvertProperty(Submit(propertyName, "getproperty", null));
            }
            return base.GetProperty(propertyName);
        }

        public void SetCaretPosition(int position)
        {
            // Calls the CaretPosition setter by its accessor name, with position as the single
            // argument.
            Invoke("set_CaretPosition", null, new object[] { position });
        }

        /// <see cref="ValueProvider.SetText"/>
        /// <exception cref="UnsupportedMethodException">We do not allow the setting of labels.</exception>
        public override void SetText(String text)
        {
            // Throws for every argument, null included, before the label is touched.
            throw new UnsupportedMethodException(GetObjectClassName(), "SetText");
        }
    }
}

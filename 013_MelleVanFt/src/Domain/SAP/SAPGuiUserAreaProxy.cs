using System;
using System.Collections;

using Interop.SAPScripting;

using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Translators.Ctu;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vu;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Mapping;
using ArgumentException = System.ArgumentException;
using ArgumentNullException = System.ArgumentNullException;
using Process = System.Diagnostics.Process;
using SystemException = System.SystemException;

namespace MelleVan.Ft.Domain.SAP
{
    /// <summary>
    /// Summary description for SAPGuiUserAreaProxy.
    /// </summary>
    public class SAPGuiUserAreaProxy : SAPGuiVContainerProxy
    {
        #region Protected properties ...

        // Additional protected properties for scrollbar
        protected const string PROPERTY_VERT_POS = ".VertScrollBarPosition";
        /// <summary>
        /// Each name starts with a dot, and the same string is the key passed to
        /// GetPropertyInternal and the key in the properties table.
        /// </summary>
        protected const string PROPERTY_HORZ_POS = ".HorzScrollBarPosition";
        protected const string PROPERTY_VERT_MAX = ".VertScrollBarMax";
        protected const string PROPERTY_VERT_MIN = ".VertScrollBarMin";
        protected const string PROPERTY_HORZ_MAX = ".HorzScrollBarMax";
        protected const string PROPERTY_HORZ_MIN = ".HorzScrollBarMin";
        protected const string PROPERTY_VERT_PAGESIZE = ".VertScrollBarPagesize";
        protected const string PROPERTY_HORZ_PAGESIZE = ".HorzScrollBarPagesize";

        #endregion

        /// <summary>
        /// Initialized proxy for UserArea
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="channel"></param>
        /// <param name="theTestObject"></param>
        public SAPGuiUserAreaProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) :
            base(domain, channel, theTestObject)
        {
        }

        /// <summary>
        /// Always map the user area.
        /// </summary>
        /// <returns></returns>
        public override bool ShouldBeMapped()
        {
            return true;
        }

        /// <summary>
        /// Gets the test object class name.
        /// </summary>
        /// <returns></returns>
        public override string GetTestObjectClassName()
        {
            return "SAPGuiUserAreaTestObject";
        }

        /// <summary>
        /// Gets the test object role.
        /// </summary>
        /// <returns></returns>
        public override string GetRole()
        {
            return "Panel";
        }

        /// <summary>
        /// Special proxy method to scroll the user area 
        /// </summary>
        /// <param name="component"></param>
        /// <param name="commandArray"></param>
        /// <returns></returns>
        public override SAPGuiComponentProxy.SAPMethodInfo[] GetProxySAPEventInfo(GuiComponent component, object[] commandArray)
        {
            SAPGuiComponentProxy.SAPMethodInfo[] method = null;

            // Only a recorded pair of commands is turned into a scroll step; any other count falls
            // through to the base translation.
            if (commandArray.Length == 2)
            {
                // Found the correct number of commands
                object[] commandFirst = commandArray[0] as object[];
                // Each command is read as an object array whose index 1 holds the command name and
                // index 2 its value, so a pair ("verticalScrollbar", …) followed by ("position",
                // "12") becomes SetVerticalScrollBar(Position 12).
                object[] commandSecond = commandArray[1] as object[];

                // The second command must be "position"; otherwise method stays null and the base
                // handles the pair.
                if (commandFirst[1].Equals("verticalScrollbar")) 
                {
                    // Found vertical scroll - second command must be position
                    if (commandSecond[1].Equals("position"))
                    {
                        // SAPMethodInfo is filled by array index, so the fields are set on the
                        // array element itself.
                        method = new SAPGuiComponentProxy.SAPMethodInfo[1];
                        method[0].method = "SetVerticalScrollBar";
                        // Int32.Parse throws on a value that is not a whole number, and that
                        // exception leaves this method.
                        method[0].args = new object[] {new Position(Int32.Parse(commandSecond[2].ToString()))};
                        method[0].component = component;
                    }
                }
                else if (commandFirst[1].Equals("horizontalScrollbar"))
                {
                    //found horizontal scroll - second command must be position
                    if (commandSecond[1].Equals("position"))
                    {
                        method = new SAPGuiComponentProxy.SAPMethodInfo[1];
                        method[0].method = "SetHorizontalScrollBar";
                        method[0].args = new object[] { new Position(Int32.Parse(commandSecond[2].ToString())) };
                        method[0].component = component;
                    }
                }

            }

            // Null means no scroll step was recognised, so the base class decides how to replay
            // the commands.
            if (method == null)
                method = base.GetProxySAPEventInfo(component, commandArray);
            

            return method;
        }

        /// <summary>
        /// Overridden to add in the screen scroll positions and min/max as 
        /// additional readonly properties of the usearea
        /// </summary>
        /// <returns></returns>
        public override Hashtable GetProperties()
        {
            // The cast requires the base to return a HashtableEx; any other Hashtable throws
            // InvalidCastException.
            Hashtable hashTable = (HashtableEx) base.GetProperties();

            // Add the custom user area scroll props
            hashTable.Add(PROPERTY_VERT_POS, GetPropertyInternal(PROPERTY_VERT_POS));
            // Add throws if the base table already holds one of these keys.
            hashTable.Add(PROPERTY_HORZ_POS, GetPropertyInternal(PROPERTY_HORZ_POS));
            hashTable.Add(PROPERTY_VERT_MAX, GetPropertyInternal(PROPERTY_VERT_MAX));
            hashTable.Add(PROPERTY_VERT_MIN, GetPropertyInternal(PROPERTY_VERT_MIN));
            hashTable.Add(PROPERTY_HORZ_MAX, GetPropertyInternal(PROPERTY_HORZ_MAX));
            hashTable.Add(PROPERTY_HORZ_MIN, GetPropertyInternal(PROPERTY_HORZ_MIN));
            hashTable.Add(PROPERTY_VERT_PAGESIZE, GetPropertyInternal(PROPERTY_VERT_PAGESIZE));
            hashTable.Add(PROPERTY_HORZ_PAGESIZE, GetPropertyInternal(PROPERTY_HORZ_PAGESIZE));

            return hashTable;
        }

        /// <summary>
        /// The scroll bars' position, range and page size; -1 when the user area has no such
        /// scroll bar, as for the table control.
        /// </summary>
        public override object GetProperty(string propertyName)
        {
            GuiScrollbar scrollbar = null;
            if (propertyName.StartsWith(".Vert"))
                scrollbar = ((GuiUserArea)theTestObject).VerticalScrollbar;
            else if (propertyName.StartsWith(".Horz"))
                scrollbar = ((GuiUserArea)theTestObject).HorizontalScrollbar;
            else
                return base.GetProperty(propertyName);

            switch (propertyName)
            {
                case PROPERTY_VERT_POS:
                case PROPERTY_HORZ_POS:
                    return ConvertProperty(scrollbar == null ? -1 : ((ISapScrollbarTarget)scrollbar).Position);
                case PROPERTY_VERT_MAX:
                case PROPERTY_HORZ_MAX:
                    return ConvertProperty(scrollbar == null ? -1 : ((ISapScrollbarTarget)scrollbar).Maximum);
                case PROPERTY_VERT_MIN:
                case PROPERTY_HORZ_MIN:
                    return ConvertProperty(scrollbar == null ? -1 : ((ISapScrollbarTarget)scrollbar).Minimum);
                case PROPERTY_VERT_PAGESIZE:
                case PROPERTY_HORZ_PAGESIZE:
                    return ConvertProperty(scrollbar == null ? -1 : ((ISapScrollbarTarget)scrollbar).PageSize);
            }
            return base.GetProperty(propertyName);
        }

        /// <summary>
        /// Scrolls the user area, as SetVerticalScrollBar steps are recorded.
        /// </summary>
        public void SetVerticalScrollBar(Position position)
        {
            ((ISapScrollbarTarget)((GuiUserArea)theTestObject).VerticalScrollbar).Position = position.GetPosition();
        }

        public void SetHorizontalScrollBar(Position position)
        {
            ((ISapScrollbarTarget)((GuiUserArea)theTestObject).HorizontalScrollbar).Position = position.GetPosition();
        }

        /// <summary>
        /// The proxy of the field of this type (any type for an empty one) that a label with this
        /// text names, or null.
        /// </summary>
        public ProxyTestObject FindByLabel(string text, string type)
        {
            return ProxyOf(Invoke("FindByLabel", null, new object[] { text, type }));
        }

        public void SelectContextMenuItem(string functionCode)
        {
            Invoke("SelectContextMenuItem", null, new object[] { functionCode });
        }

        public void SelectContextMenuItemByPosition(string positionDescription)
        {
            Invoke("SelectContextMenuItemByPosition", null, new object[] { positionDescription });
        }

        /// <summary>
        /// Null, not an empty table, tells callers that the user area offers no test data types.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            // There are no get testdata types, they just aren't scriptable
            // in this fashion.
            return null;
        }
    }
}

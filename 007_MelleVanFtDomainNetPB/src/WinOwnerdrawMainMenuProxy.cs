/*
 * Resolves a menu path on a Windows Forms MainMenu to the on-screen rectangle and menu handle of
 * its last item. FindSubitem takes the owning form's handle and the menu bar's accessible object
 * from the base class and hands them to FindSubitemInfo. For each path step, FindSubitemInfo picks
 * an index among the visible MenuItems, reads that item's rectangle from the native menu, and
 * descends both the MenuItem tree and the accessible tree to the popup window of the next level. A
 * single Text or Index is wrapped in a List first. When no popup window is found below an
 * intermediate item, a channel switch runs a runnable that clicks the item and raises
 * SubitemNotFoundException.
 */
using System;
using System.Collections.Generic;
using MelleVan.Ft.Util;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Domain.Win.UIA;
using MelleVan.Ft.Domain.Win.AccessibleValue;
using MelleVan.Ft.Domain;
using System.Drawing;
using System.Windows.Forms;
using Point = System.Drawing.Point;
namespace MelleVan.Ft.Domain.Net.PB
{
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.SINGLE_MESSAGING)]
    public class WinOwnerdrawMainMenuProxy  : MainMenuProxy
    {

        /// <summary>
        /// The same object the base class holds, cast once to MainMenu; the constructor throws
        /// InvalidCastException for any other type.
        /// </summary>
        private MainMenu myTestObject;
        protected ProxyTestObject pTestObject;
        public WinOwnerdrawMainMenuProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
        {
            this.myTestObject = (MainMenu)theTestObject;
        }

        /// <summary>
        /// Only visible children count, so indexes used by FindMenuItemIndex skip hidden items; a
        /// menu without children yields an empty list, not null.
        /// </summary>
        private List<MenuItem> getVisibleMenuItemChildren(Menu menu)
        {
            List<MenuItem> items = new System.Collections.Generic.List<MenuItem>();

            if (menu.IsParent == true)
            {

                Menu.MenuItemCollection theMenuItems = menu.MenuItems;
                foreach (MenuItem item in theMenuItems)
                {
                    if (item.Visible == true)
                    {
                        items.Add(item);
                    }
                }

            }
            return items;
        }
         

        /// <summary>
        /// Runs after a channel switch: it clicks the item that had no popup below it, then throws
        /// SubitemNotFoundException for the whole path that was asked for.
        /// </summary>
        private class SubItemNotFoundRunnable : ChannelRunnable
        {
            private Subitem subitem;
            private Rectangle itemRect;
            private static FtDebug debugChannel = new FtDebug("channel");
            private static FtDebug debugProxy = new FtDebug("proxy");
            public SubItemNotFoundRunnable(Subitem subitem, Rectangle itemRect)
            {
                this.subitem = subitem;
                this.itemRect = itemRect;
            }

            public override Object Send()
            {
                if (FtDebug.DEBUG)
                {
                    debugChannel.Debug("WinOnwerDrawMenu proxy running PostActionRequest: SetPositionRunnable");
                    debugProxy.Debug("WinOnwerDrawMenu proxy running PostActionRequest: SetPositionRunnable");
                }
                //Click left button on the middle of the item
                MelleVan.Ft.Sys.Graphical.Screen.Get().Click(MouseModifiers.Left(), new Point(itemRect.Left + itemRect.Width / 2, itemRect.Top + itemRect.Height / 2));

               // Integer halves give the centre: a rect at Left 100, Width 40, Top 10, Height 20
               // is clicked at (120, 20).
               throw new SubitemNotFoundException(subitem);
            }
        }

        /// <summary>
        /// Returns a position among the visible children of menu, or -1 when no Text item matches.
        /// An Index at or past the visible count throws UnsupportedSubitemException. For Text, the
        /// occurrence counts down on each match: with visible items File, Edit, File and Text File
        /// with occurrence 1, the match at 0 drops it to 0 and the match at 2 returns 2.
        /// </summary>
        private int FindMenuItemIndex(Menu menu, Subitem item)
        {
            int result = -1;
            List<MenuItem> menuItems = getVisibleMenuItemChildren(menu);
            
            if (item is Index)
            {
                int index = ((Index)item).GetIndex();
              
                if (index < menuItems.Count)
                {
                    result = index;
                }
                else
                {
                    throw new UnsupportedSubitemException(MelleVan.Ft.Util.Message.Fmt("pb.dotnet.menu.index.exception"));
                }
            }
            else if (item is Text)
            {
                int occurance = ((Text)item).GetIndex();
                string menuItemTextToBeFound = ((Text)item).GetText();
             
                for (int i = 0; i < menuItems.Count; i++)
                {
                    // Each item's Text goes through GetItemText before the exact, case-sensitive
                    // comparison with the searched text.
                    string menuItemText = GetItemText(menuItems[i].Text);
                  
                    if (menuItemText.Equals(menuItemTextToBeFound))
                    {
                        if (occurance == 0)
                        {
                            result = i;
                            break;
                        }
                        else
                        {
                            occurance--;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Walks a List path one level at a time and returns a MenuSubitemInfo for its last
        /// element. An empty List returns null, as does any step whose index is -1 or falls outside
        /// the accessible children or visible items. A Text or Index is retried as a one-element
        /// List through FindSubitem, and any other subitem type throws UnsupportedSubitemException.
        /// </summary>
        protected SubitemInfo FindSubitemInfo(Subitem subitem, IntPtr  hWnd, IWinControl window)
        {
            IntPtr menuHandle = MenuBarLayer.GetMenu(hWnd);
            IWinControl[] accessibleChildren = window.AccessibleChildren;
            System.Windows.Forms.Menu currentMenu = this.myTestObject;
            if (subitem is List)
            {
                List list = (List)subitem;
                int size = list.GetSubitemCount();

                if (size <= 0) 
                    return null;

                Subitem[] subitems = list.GetSubitems();
                int newMenuIndex=-1;
                for (int i = 0; i < size; ++i)
                {
                    Subitem current = subitems[i];
                    newMenuIndex = FindMenuItemIndex(currentMenu,current);
                    
                    List<MenuItem> menuItems = this.getVisibleMenuItemChildren(currentMenu);
                    // newMenuIndex indexes the MenuItem tree, while actual indexes the native menu
                    // and its accessible children; the two differ only when the offset below
                    // applies.
                    int actual = newMenuIndex;
                    //is there a menu rename bar and as a result an offset needs to be applied
                    //any more complicated than testing for a 'Document Window'
                    if (accessibleChildren[0].Name == "Document Window"
                            && window.AccessibleRole.Equals(".Menubar")
                            && actual != -1)
                    {
                        // With a 'Document Window' as the first accessible child of a menu bar,
                        // the native menu holds one more item in front, so visible index 2 maps to
                        // native position 3.
                        actual++;
                    }
                    if (actual == -1) 
                        return null;
                    // The rectangle comes from the native menu for the current window handle,
                    // which after the first level belongs to the popup window found below.
                    Rectangle itemRect = MenuBarLayer.GetMenuItemRect(hWnd, menuHandle, (uint)actual);
                                        
                    // The last path element only needs its rectangle and menu handle; nothing
                    // below it is opened or searched.
                    if (i == size - 1)
                    {
                        MenuSubitemInfo info = new MenuSubitemInfo();
                        info.SetSubitemRect(itemRect);
                        info.SetWinHandle(menuHandle);
                        return info;
                    }

                    bool foundPopup = false;
                    if (accessibleChildren.Length <= newMenuIndex)
                    {
                        return null;
                    }
                    if (newMenuIndex >= menuItems.Count)
                    {
                        return null;
                    }
                    // The MenuItem tree advances by the visible index, and the accessible tree by
                    // the offset index.
                    currentMenu = menuItems[newMenuIndex];
                     accessibleChildren = accessibleChildren[actual].AccessibleChildren;

                    // A lone Menuitem child is a wrapper level and is skipped so the search below
                    // sees the item's real children.
                    if (accessibleChildren.Length == 1 &&
                        accessibleChildren[0].AccessibleRole.Equals(".Menuitem"))
                    {
                        accessibleChildren = accessibleChildren[0].AccessibleChildren;
                    }
             
                    for (int winIndex = 0; winIndex < accessibleChildren.Length; ++winIndex)
                    {
                        // A Window child is the popup of the next level; its handle and menu
                        // replace the current ones for the next step.
                        if (accessibleChildren[winIndex].AccessibleRole.Equals(".Window"))
                        {
                            foundPopup = true;
                            hWnd = accessibleChildren[winIndex].HWND;
                            window = accessibleChildren[winIndex];
                            // get the window's menu
                            menuHandle = MenuBarLayer.GetMenu(hWnd);
                            accessibleChildren = window.AccessibleChildren;
                            // A popup window's single Menupopup child is stepped into so the next
                            // level's children are its menu items.
                            if (accessibleChildren.Length == 1 &&
                                accessibleChildren[0].AccessibleRole.Equals(".Menupopup"))
                            { // a menu window's accessble child is a menupopup
                                window = accessibleChildren[0];
                                accessibleChildren = window.AccessibleChildren;
                            }
                        }
                    }

                    // throw exception if we could not find the popupwindow
                    if (!foundPopup)
                    {
                        //If an earlier item in the list isn't found, thrash the menu
                        //and throw an error for the original failure        
                        throw new ChannelSwitchException(new SubItemNotFoundRunnable(subitem,itemRect));    
                    }
                }

            }
            else if (subitem is Text || subitem is Index)
            {
                // FindSubitem recomputes the form handle and the menu bar object, so this path
                // ignores the hWnd and window that were passed in.
                return FindSubitem(new List(subitem));
            }
            throw new UnsupportedSubitemException(subitem);
        }

        protected override SubitemInfo FindSubitem(Subitem subitem)
        {
            // The frame is the handle of the form that owns the main menu; the menu bar's item
            // rectangles are read against it.
            IntPtr frame = ((System.Windows.Forms.MainMenu)this.theTestObject).GetForm().Handle;
            IWinControl menuBarWin = base.GetWinObjectOfMenuBar();
           
            return this.FindSubitemInfo(subitem, frame, menuBarWin);
        }
    }
}

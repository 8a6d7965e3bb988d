using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.Collections;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Domain.Net.Wpf;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// WPF ComboBoxProxy. Provides proxy methods to record and playback actions 
	/// on a WPF ComboBox.
	/// </summary>
	[ThreadingModel(ThreadingModel.BOTH)]
	public class ComboBoxProxy : SelectorProxy, IText, MelleVan.Ft.Object.Interfaces.ISelect
	{
		private static FtDebug debug = new FtDebug("ComboBoxProxy");
		
		private ComboBox myTestObject;
		
		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="domain"></param> 
		/// <param name="channel"></param> 
		/// <param name="theTestObject"></param>
		public ComboBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain,channel,theTestObject)
		{
			myTestObject = (ComboBox) theTestObject;
		}		

		/// <summary>
		/// The key required to look up SubitemInfo, Data driven and other 
		/// resource bundles.
		/// </summary>
		/// <returns>The key required to look up SubitemInfo and Data driven 
		/// resource bundles.</returns>
		public override string GetTestObjectClassName()
		{
			return WPFTEXTSELECTGUISUBITEMTESTOBJECT_CLASSNAME;
		}
		 
		/// <summary>
		/// The Role this Class identifies with.
		/// </summary>
		/// <returns>The role associated with this Class.</returns>
		public override string GetRole()
		{
			return "ComboBox";
		}
		
		/// <summary>
		/// Parses the given point to detect if it over a ComboBoxItem control.
		/// </summary>
		/// <param name="pt">The location where we want a subitem.</param>
		/// <returns>Array containing a single item: Text of the ComboBoxItem 
		/// control, or null.</returns>
		protected override ArrayList GetActionArgs(System.Drawing.Point pt)
		{
			ArrayList retval = new ArrayList();
			
			DependencyObject parent = null;
			String text = null;
			
			// The recorded point is in screen pixels, so it is mapped into this control's own
			// coordinates before hit testing against its visual tree.
			Point screenPt = ((UIElement) theTestObject).PointFromScreen(new Point(pt.X, pt.Y));
			HitTestResult result = VisualTreeHelper.HitTest((Visual) theTestObject, screenPt);
			debug.Debug(theTestObject + "->GetActionArgs HitTest = " + result, new object[0]);
			
			if(result != null)
			{
				parent = result.VisualHit;
				// Walks up from the visual that was hit until it reaches the combo box itself, one
				// of its items, or the drop-down toggle; a null parent means the hit visual was
				// outside all three.
				while(parent != null && 
					!(parent is System.Windows.Controls.ComboBox) && 
					!(parent is System.Windows.Controls.ComboBoxItem) && 
					!(parent is System.Windows.Controls.Primitives.ToggleButton))
				{
					debug.Debug(theTestObject + "->GetActionArgs Visual Parent = " + parent, new object[0]);
					parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
				}
			}
			
			// A hit on the toggle button yields an empty argument list, so the action is recorded
			// against the combo box as a whole rather than against an item.
			if(parent is System.Windows.Controls.Primitives.ToggleButton)
			{
				return retval;
			}
			
			if(parent is ComboBoxItem)
			{
				ComboBoxItem element = (ComboBoxItem) parent;
				object content = element.Content;
				// Non-string content is searched for a direct TextBlock child so the recorded text
				// matches what the user sees; string content is used through ToString below.
				if(content is DependencyObject)
				{
					for(int index=0; index<VisualTreeHelper.GetChildrenCount(((DependencyObject)content)); index++)
					{
						DependencyObject childElement = VisualTreeHelper.GetChild(((DependencyObject)content), index);
						if(childElement.GetType().ToString().Equals("System.Windows.Controls.TextBlock"))
						{
							text = ((TextBlock)childElement).Text;
							break;
						}
					}
				}
				
				// When no TextBlock child is found, the content's ToString is recorded instead,
				// which for a data object may be its type name rather than visible text.
				if(text == null)
				{
					retval.Add(new Text(content.ToString()));
				}
				else
				{
					retval.Add(new Text(text));
				}
				debug.Debug(theTestObject + "->GetActionArgs found ComboBoxItem = " + parent, new object[0]);
			}
			else 
			{
				return base.GetActionArgs(pt);
			}
			return retval;
		}
					
		/// <summary>
		/// Get the subitems of the element(the items contained in the 
		/// element) this proxy points to.
		/// </summary>
		/// <returns>The list containing items.</returns>
		protected override ArrayList GetItemContainers()
		{
			// Item containers are only generated once the template has been applied with the
			// drop-down open; opening and closing it here forces generation so the base lookup has
			// containers to return.
			if(myTestObject.ItemContainerGenerator.Status == GeneratorStatus.NotStarted)
			{
				myTestObject.IsDropDownOpen = true;
				myTestObject.ApplyTemplate();
				myTestObject.IsDropDownOpen = false;
			}
			return base.GetItemContainers();
		}
		
		/// <summary>
		/// Generates UI Container for the item at specified index.
		/// </summary>
		/// <param name="itemsControl">The control to which the 
		/// items belong.</param>
		/// <param name="index">The index of the item.</param>
		/// <returns>DependencyObject after generation.</returns>
		protected override System.Windows.DependencyObject GenerateContainerForItemIndex(ItemsControl itemsControl, int index)
		{
			DependencyObject container = null;
			IItemContainerGenerator itemContainerGenerator = itemsControl.ItemContainerGenerator;
			bool isNewlyRealized;
			// A negative position index means the item has no realized container, and nothing is
			// generated in that case, so null is returned.
			GeneratorPosition pos = itemContainerGenerator.GeneratorPositionFromIndex(index);
			if(pos.Index > -1)
			{
				// Generation starts at the item itself with allowStartAtRealizedItem set, so
				// GenerateNext returns the container for exactly this index whether or not it was
				// already realized.
				IDisposable t = itemContainerGenerator.StartAt(pos, GeneratorDirection.Forward, true);
				using(t)
				{
					container = itemContainerGenerator.GenerateNext(out isNewlyRealized);
					if(isNewlyRealized)
					{
                        try
                        {
                            // Failures while preparing the container are only logged; the
                            // generated container is still returned to the caller.
                            itemContainerGenerator.PrepareItemContainer(container);
                        }
                        catch(Exception e)
                        {
                            if(FtDebug.DEBUG)
                            {
                                debug.debug("ComboBoxProxy, GenerateContainerForItemIndex, PrepareItemContainer : " + e.Message);
                            }
                        }
						itemsControl.ApplyTemplate();
					}
				}
			}
			// After a container has been produced for inspection, the same index is handed to
			// Virtualize to remove it again.
			Virtualize(itemsControl, index);
			return container;
		}
		
		/// <summary>
		/// Virtualizes back the item at given index.
		/// </summary>
		/// <param name="itemsControl">The control to which the
		/// items belong.</param>
		/// <param name="index">The index of the item.</param>
		protected virtual void Virtualize(ItemsControl itemsControl, int index)
		{
			try
			{
				IItemContainerGenerator itemContainerGenerator = itemsControl.ItemContainerGenerator;
				bool isNewlyRealized;
				GeneratorPosition pos = itemContainerGenerator.GeneratorPositionFromIndex(index);
				if(pos.Index > -1)
				{
					IDisposable t = itemContainerGenerator.StartAt(pos, GeneratorDirection.Forward, true);
					using(t)
					{
						// Here the container for the index is generated a second time; if it
						// already existed (isNewlyRealized false), it is removed from the
						// generator with Remove(pos, 1).
						itemContainerGenerator.GenerateNext(out isNewlyRealized);
						if(!isNewlyRealized)
						{
							itemContainerGenerator.Remove(pos, 1);
							if(FtDebug.DEBUG)
							{
								debug.debug("ComboBoxProxy, virtualized:" + pos + " : " + index);
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				if(FtDebug.DEBUG)
				{
					debug.debug("ComboBoxProxy, Exception virtualizing back : " + index + " : " + e.Message);
				}
			}
		}
		
		/// <summary>
		/// The method to find whether the ComboBox's list is open
		/// </summary>
		/// <returns>True if the list is open else false</returns>
		public bool IsDropDown()
		{
			return ((System.Windows.Controls.ComboBox)theTestObject).IsDropDownOpen;
		}

		/// <summary>Answers whether the receiver is editable</summary>
		/// <returns>true if the receiver is editable; otherwise false</returns>
		protected bool isEditable()
		{
			// An editable combo box that is read-only is treated as not editable, so SetText
			// refuses it and data-driven commands use Select.
			return myTestObject.IsEditable && !myTestObject.IsReadOnly;
		}		
		
		/// <summary>
		/// Gets the current value of the text
		/// </summary>
		/// <returns>The current value of the text</returns>
		protected String GetCurrentText()
		{
			return myTestObject.Text;
		}
		
		/// <summary>
		/// Gets the All Text of ComboBox's Item's>
		/// </summary>
		/// <param name="limit">of items</param>
		/// <returns>Text of items</returns>
		protected String[] GetAllText(int limit)
		{
			String[] allText = null;
			// When there are more items than the limit, only the first limit items are read one by
			// one; for example 250 items with a limit of 100 gives 100 texts.
			if(myTestObject.Items.Count > limit)
			{
				allText = new String[limit];
				for(int i=0;i<limit;i++)
				{
				    allText[i] = GetItemTextAtIndex(i);
				}				
			}
			else
			{
				allText = GetAllItemsData(true);
			}
			return allText;
		}	
		
		/// <summary>
		/// Used for constructing a <b>MethodSpecification</b> for a data driven command
		/// </summary>
		/// <returns>A method specification for a data driven command</returns>
		public override MethodSpecification GetDataDrivableCommand()
		{
			// A combo box with no items yields no data-driven command at all.
			if(base.GetItemsCount()==0)
			{
				return null;
			}
			int selectedIndex = ((System.Windows.Controls.ComboBox)theTestObject).SelectedIndex;
			// The base container call runs before the selected item's text is read.
			base.GetItemContainers();
			String currentText = null;
			if(selectedIndex>=0)
			{
				currentText = GetItemTextAtIndex(selectedIndex);
			}
			else if(GetItemsCount()>= 0)
			{
				currentText = GetItemTextAtIndex(0);
			}
			if(!isEditable())
			{
				// A non-editable combo box records Select when an item is selected or the current
				// text is non-empty; otherwise it falls through to SetText with the displayed
				// text.
				if(selectedIndex >= 0 || (currentText != null && !currentText.Equals("")))
				{
					// The datapool reference carries the current value plus at most 100 item texts
					// as the known choices.
					return MethodSpecification.ProxyMethod(this,"Select",MethodSpecification.DatapoolRef(currentText,GetAllText(100)));
				}
			}
			return MethodSpecification.ProxyMethod(this, "SetText", MethodSpecification.DatapoolRef(GetCurrentText(), GetAllText(100)));
		}
		/// <summary>
		/// Gets the Text of the specified index from the items list
		/// </summary>
		/// <param name="selected">index of the item</param>
		/// <returns>Text of the specified index item</returns>
		protected String GetItemTextAtIndex(int selected)
		{
			// Returns an empty string when the container at the index is not a ListBoxItem.
			String retVal = String.Empty;
			Visual element =GetItemContainerAtIndex(selected);
			if(element is ListBoxItem)
			{
				retVal = GetItemData((ListBoxItem)element, true);
			}
			return retVal;
		}
		
		/// <summary>
		/// Used to get the rectangle area of the control. In case of drop down control, height of control
		/// is increased by maximum drop down height.
		/// </summary>
		/// <returns>The rectangle area.</returns>
		protected override System.Windows.Rect GetClientRectangle()
		{
			System.Windows.Rect retval = base.GetClientRectangle();
				
			if(this.myTestObject.IsDropDownOpen)
			{
				// While the list is open the rectangle is extended by MaxDropDownHeight so points
				// in the drop-down count as inside the control; this is the allowed maximum, not
				// the drop-down's actual height.
				retval.Height += this.myTestObject.MaxDropDownHeight;
			}
			
			return retval;
		}
		
		#region ISelect Members

		/// <summary>
		/// Used to set the text in ComboBox.
		/// </summary>
		/// <param name="text">Text to be set.</param>
		/// <exception cref="UnableToPerformActionException">When the 
		/// ComboBox is not editable(ReadOnly), or disabled.</exception>
		public void SetText(string text)
		{   
			// Editability is checked before enablement, so a read-only disabled combo box reports
			// the read-only message.
			if(!isEditable())
			{
				throw new UnableToPerformActionException(Message.Fmt("net.combobox.read_only"));
			}
			
			if (!IsEnabled())
			{
				throw new UnableToPerformActionException(Message.Fmt("net.combobox.disabled"));
			}
			
			((System.Windows.Controls.ComboBox)theTestObject).Text = text;
		}
		
		/// <summary>
		/// Used to get the text that has been selected(highlighted) by user. 
		/// There will be only one option that can be highlighted(So the first 
		/// element of the list will be returned).
		/// </summary>
		/// <returns>The selected text.</returns>
		public string GetSelectedText()
		{
			String retVal = String.Empty;
			String[] textArray = base.GetSelectedItemsData(true);

			if(textArray != null && textArray.Length > 0)
			{
				retVal = textArray[0];
			}
			return retVal;
		}
		
		/// <summary>
		/// Used to get constituent text in ComboBox: the text of all its 
		/// items, separated by new lines.
		/// </summary>
		/// <returns>The constituent text</returns>
		public string GetText()
		{
			// All items are requested, so GetAllText takes its whole-list branch.
			String[] itmsData = GetAllText(GetItemsCount());
			int size = (itmsData != null ? itmsData.Length : 0) ;
			System.Text.StringBuilder liAccData = new System.Text.StringBuilder();
			for (int i=0; i<size; i++) 
			{
				// Items are joined with a single newline and no trailing separator; an empty combo
				// box gives an empty string.
				if(i != 0)
				{	
					liAccData.Append("\n");
				}
				liAccData.Append(itmsData[i]);
			}
			return liAccData.ToString();
		}
		
		/// <summary>
		/// Used to select an item in ComboBox.
		/// </summary>
		/// <param name="index">Index of the item to select.</param>
		/// <exception cref="UnableToPerformActionException">When the given
		/// index is greater than or equals to the count of the items in combobox
		/// </exception>
		public void Select(int index)
		{
			// Negative indexes are rejected too, although the message only mentions the upper
			// bound.
			if(index>-1 && index<(myTestObject.Items.Count))
			{
				myTestObject.SelectedIndex = index;
			}
			else
			{
				throw new UnableToPerformActionException("Index value greater than ComboBox Items Count");
			}
		}
		
		/// <summary>
		/// Used to select an item in ComboBox.
		/// </summary>
		/// <param name="item">The String to identify the item by.</param>
		/// <exception cref="UnableToPerformActionException">When the given
		/// index is greater than or equals to the count of the items in combobox
		/// </exception>
		public void Select(string item)
		{
			// FindSubitem opens the drop-down as a side effect; it is closed again only on the
			// successful index path below.
			WpfSubitemInfo info = FindSubitem(new Text(item));
			
			if(info is WpfComboBoxSubitemInfo)
			{
				int selectedIndex = ((WpfComboBoxSubitemInfo)info).GetItemIndex();
				if(selectedIndex>-1 && selectedIndex<(myTestObject.Items.Count))
				{
					myTestObject.SelectedIndex = selectedIndex;
					if(myTestObject.IsDropDownOpen)
					{
						myTestObject.IsDropDownOpen = false;
					}
				}
				else
				{
					throw new UnableToPerformActionException("Index value greater than ComboBox Items Count");
				}
			}
			else
			{
				// When no combo-box subitem info is returned, selection falls back to clicking the
				// item by its text.
				Click(new Text(item));
			}
		}
		#endregion
		
		/// <summary>This is used in Playback for Scroll recorded SelectSubitem command. 
		/// Scrolls the ComboBox to make the Subitem at index visible.</summary>
		/// <param name="info">Of the Subitem to scroll.</param>
		/// <returns>The new Rectangle of the element wrt testObject after scroll.</returns>
		protected override System.Drawing.Rectangle ScrollIntoView(WpfSubitemInfo info)
		{
			System.Drawing.Rectangle resultRect = System.Drawing.Rectangle.Empty;
			if(info is WpfComboBoxSubitemInfo)
			{
				WpfComboBoxSubitemInfo comboBoxInfo = (WpfComboBoxSubitemInfo) info;
				int index = comboBoxInfo.GetItemIndex();
				if(index>-1)
				{
					// ContainerFromIndex returns null for an item without a realized container, in
					// which case the base scroll logic is used.
					DependencyObject item = this.myTestObject.ItemContainerGenerator.ContainerFromIndex(index);
					if(item is ListBoxItem)
					{
						((ListBoxItem)item).BringIntoView();
						// The item is also selected here, so scrolling during playback changes the
						// selection.
						this.myTestObject.SelectedIndex = index;
						
						// The rectangle returned is the whole combo box in screen coordinates, not
						// the rectangle of the scrolled item.
						System.Windows.Rect resultsRect = new System.Windows.Rect(this.myTestObject.PointToScreen(new System.Windows.Point(0,0)), this.myTestObject.RenderSize);
						return WpfConverter.GetNetRectangle(resultsRect);
					}
				}
			}
			resultRect = base.ScrollIntoView(info);
			return resultRect;
		}
		
		/// <summary>When searching for a child element within an element we 
		/// actually use peers to find the child element within the frameworkElement. 
		/// This function returns the rectangle of the subitem reltive to the parent
		/// control.</summary>
		/// <param name="fElement">framework element</param>
		/// <param name="subitem">Object to search within element(Text or Index).</param>
		/// <returns>The SubitemInfo consisting of the subitem UI element, 
		/// and its rectangle in the coordinates of the frameworkElement.</returns>
		protected override WpfSubitemInfo FindSubitemInfoUsingPeers (FrameworkElement fElement, Subitem subitem)
		{
			ListBoxItem lbItmsCtrl = null;
			if(fElement is ListBoxItem)
			{
				lbItmsCtrl = (ListBoxItem)fElement;
			}
			
			WpfComboBoxSubitemInfo info = new WpfComboBoxSubitemInfo();
			if(lbItmsCtrl!=null && lbItmsCtrl.HasContent)
			{
				String text = String.Empty;
				int index = 0;
				if (subitem is Text)
				{
					text = ((Text)subitem).GetText();
					// The subitem's index picks the n-th matching child: each match with a name
					// equal to the text decrements index until it reaches zero.
					index = ((Text)subitem).GetIndex();
					
					ComboBoxAutomationPeer comboBoxPeer  = new ComboBoxAutomationPeer(myTestObject);
					ListBoxItemAutomationPeer peer = new ListBoxItemAutomationPeer(lbItmsCtrl, comboBoxPeer);
					System.Collections.Generic.List<AutomationPeer> childPeers = peer.GetChildren();
					if(childPeers!=null)
					{
						foreach (AutomationPeer child in childPeers)
						{
							if(child is TextBlockAutomationPeer)
							{
								String name = child.GetName();
								// Blank or whitespace-only names never match, even when the
								// requested text is itself blank.
								if (name!=null && name.Trim().Length > 0 && name.Equals (text))
								{
									if (index==0)
									{
										TextBlockAutomationPeer textPeer = (TextBlockAutomationPeer) child;
										// If the owner is a TextBlock its rectangle is computed
										// relative to the item; otherwise the peer's screen bounds
										// are converted into the item's coordinates.
										if(textPeer.Owner is TextBlock)
										{
											info.SetSubitemRect (GetChildRectWRTParent(textPeer.Owner, lbItmsCtrl));
											int itmIndex = myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
											info.SetItemIndex(itmIndex);
											info.SetUIElement (textPeer.Owner);
											break;
										}
										else
										{
											System.Windows.Rect screenRect = textPeer.GetBoundingRectangle();
											Point pointWRTCbItem = lbItmsCtrl.PointFromScreen (screenRect.Location);
											info.SetUIElement (textPeer.Owner);
											int itmIndex = myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
											info.SetItemIndex(itmIndex);
											info.SetSubitemRect(new System.Windows.Rect (pointWRTCbItem, screenRect.Size));
											break;
										}
									}
									else
									{
										index--;
									}
								}
							}
							else if(child is LabelAutomationPeer)
							{
								String name = child.GetName();
								if (name!=null && name.Trim().Length > 0 && name.Equals (text))
								{
									if (index==0)
									{
										LabelAutomationPeer labelPeer = (LabelAutomationPeer) child;
										if(labelPeer.Owner is FrameworkElement)
										{
											info.SetSubitemRect (GetChildRectWRTParent(labelPeer.Owner, lbItmsCtrl));
											int itmIndex = myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
											info.SetItemIndex(itmIndex);
											info.SetUIElement (labelPeer.Owner);
											break;
										}
										else
										{
											System.Windows.Rect screenRect = labelPeer.GetBoundingRectangle();
											Point pointWRTCbItem = lbItmsCtrl.PointFromScreen (screenRect.Location);
											info.SetUIElement (labelPeer.Owner);
											int itmIndex = myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
											info.SetItemIndex(itmIndex);
											info.SetSubitemRect(new System.Windows.Rect (pointWRTCbItem,screenRect.Size));
											break;
										}
									}
									else
									{
										index--;
									}
								}
							}
						}
					}
					else
					{
						// Without child peers only the item's own name is compared, and the match
						// covers the whole item from its origin to its rendered size; no item
						// index is stored on this path.
						String name = peer.GetName();
						if(name!=null && name.Trim().Length > 0 && name.Equals(text)){
							info.SetUIElement(lbItmsCtrl);
							info.SetSubitemRect(new System.Windows.Rect(0,0,lbItmsCtrl.RenderSize.Width,lbItmsCtrl.RenderSize.Height));
						}
					}
				}
				else if (subitem is MelleVan.Ft.Script.Image)
				{
					text = ((MelleVan.Ft.Script.Image)subitem).GetTag();
					index = ((MelleVan.Ft.Script.Image)subitem).GetIndex();
					
					ComboBoxAutomationPeer comboBoxPeer = new ComboBoxAutomationPeer(myTestObject);
					ListBoxItemAutomationPeer peer = new ListBoxItemAutomationPeer(lbItmsCtrl, comboBoxPeer);
					System.Collections.Generic.List<AutomationPeer> childPeers = peer.GetChildren();
					if(childPeers!=null)
					{
						foreach(AutomationPeer child in childPeers)
						{
							if(child is ImageAutomationPeer)
							{
								UIElement element = ((ImageAutomationPeer)child).Owner;
								if(element is System.Windows.Controls.Image)
								{
									String tag = GetTagForImage((System.Windows.Controls.Image)element);
									if(text.Equals(tag))
									{
										if(index == 0)
										{
											// Image matches store no item index, so GetItemIndex
											// stays -1 for them.
											info.SetSubitemRect(GetChildRectWRTParent (element,lbItmsCtrl));
											info.SetUIElement(element);
											break;
										}
										else
										{
											index--;
										}
									}
								}
							}
						}
					}
				}
			}
			// An info without a UI element means nothing matched here, and the base peer-based
			// search is tried instead.
			if(info.GetUIElement()==null)
			{
				return base.FindSubitemInfoUsingPeers(fElement, subitem);
			}
			else
			{
				return info;
			}
		}
		
		private WpfSubitemInfo findSubitemInfoForDropDownSubitem()
		{
			WpfComboBoxSubitemInfo info = new WpfComboBoxSubitemInfo();
			info.SetDropDown(true);
			return info;
		}
		
		private WpfSubitemInfo findSubitemInfoForSubitem(ListBoxItem lbItmsCtrl,Subitem subitem)
		{
			WpfComboBoxSubitemInfo info = new WpfComboBoxSubitemInfo();
			// An item without content always yields an info with no UI element.
			if(lbItmsCtrl.HasContent)
			{
				String text = String.Empty;
				int index = 0;
				if (subitem is Text)
				{
					text = ((Text)subitem).GetText();
					index = ((Text)subitem).GetIndex();
					
					object content = lbItmsCtrl.Content;
	                if(content is String)
	                {
						if (content.ToString().Equals(text))
						{
							if (index == 0)
							{
								info.SetUIElement(lbItmsCtrl);
								int itmIndex = myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
								info.SetItemIndex(itmIndex);
								info.SetSubitemRect(GetClickableRect(lbItmsCtrl));
							}
							else
							{
								// A direct string or TextBlock content holds at most one match, so
								// any nonzero occurrence index on a matching item fails at once
								// instead of moving on to later items.
								throw new SubitemNotFoundException("Not able to find text at index " + index);
							}
						}
					}
					else if(content is TextBlock)
					{
						TextBlock textBlock = (TextBlock)content; 
						
						if(text.Equals(textBlock.Text))
						{
							if(index == 0)
							{
								info.SetSubitemRect (GetChildRectWRTParent(textBlock,lbItmsCtrl));
								int itmIndex = myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
								info.SetItemIndex(itmIndex);
							 	info.SetUIElement(textBlock);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find text at index " + index);
							}
						}
					}
					else
					{    
						// Content that is neither a string nor a TextBlock is searched through its
						// automation peers.
						return this.FindSubitemInfoUsingPeers(lbItmsCtrl, subitem);
					}
				}
				else if (subitem is MelleVan.Ft.Script.Image)
				{
					text = ((MelleVan.Ft.Script.Image)subitem).GetTag();
					index = ((MelleVan.Ft.Script.Image)subitem).GetIndex();

					if(lbItmsCtrl.Content is System.Windows.Controls.Image)
					{
						System.Windows.Controls.Image img = (System.Windows.Controls.Image)lbItmsCtrl.Content;
						String tag = GetTagForImage(img);
						
						if(tag.Equals(text))
						{
							if(index == 0)
							{
								info.SetSubitemRect(GetChildRectWRTParent(img,lbItmsCtrl));
								int itmIndex = myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
								info.SetItemIndex(itmIndex);
								info.SetUIElement(img);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find image at index " + index);
							}
						}
					}
					else
					{    
						return this.FindSubitemInfoUsingPeers(lbItmsCtrl, subitem);
					}
				}
			}
			return info;
		}
		
		/// <summary>
		/// Used to click on a combobox.
		/// </summary>
		/// <param name="modifiers">The mouse modifiers, possible values are defined in MouseModifiers enum.</param>
		public override void Click(MouseModifiers modifiers)
		{
			base.Click(modifiers, GetComboBoxCenterPoint());
		}

		/// <summary>
		/// Used to translate the subitem into a <c>WpfSubitemInfo</c> object.
		/// </summary>
		/// <param name="subitem">The object to search within <c>Element</c></param>
		/// <returns>Subitem info consisting of subitem UI element, and its 
		/// rectangle in the coordinates of the containing window.</returns>
		protected override WpfSubitemInfo FindSubitem(Subitem subitem)
		{
			WpfSubitemInfo info = new WpfComboBoxSubitemInfo();
			// The list is opened before searching so item containers exist and their rectangles
			// are valid.
			if(!myTestObject.IsDropDownOpen)
			{
				myTestObject.IsDropDownOpen = true;
			}
			if(subitem is Text || subitem is MelleVan.Ft.Script.Image)
			{
				ArrayList containers = GetItemContainers(myTestObject);
				for(int itemIndex =0; itemIndex<containers.Count; itemIndex++)
				{
					ListBoxItem element = (ListBoxItem)containers[itemIndex];
					info = this.findSubitemInfoForSubitem(element, subitem);
					// The search stops at the first container that yields a UI element; if none
					// does, the info from the last container is returned.
					if(info!=null && info.GetUIElement()!=null)
					{
						break;
					}
				}
			}
			else if(subitem is Index)
			{
				Index index = (Index) subitem;
				ArrayList containers = GetItemContainers(myTestObject);
				// An index equal to or beyond the container count is rejected, since containers
				// are indexed from zero.
				if(containers.Count <= index.GetIndex())
				{
					throw new UnsupportedSubitemException("Index value greater than children count");	
				}
				ListBoxItem element = ((ListBoxItem)containers[index.GetIndex()]);
				info.SetUIElement(element);
				((WpfComboBoxSubitemInfo)info).SetItemIndex(index.GetIndex());
				info.SetSubitemRect(GetClickableRect(element));
			}
			else
			{
				return base.FindSubitem(subitem);
			}
			return info;
		}
		
		/// <summary>
		/// Returns the center point of the combobox on which click can be performed
		/// In case of editable combobox this returns the center of the 
		/// text area
		/// </summary>
		/// <returns></returns> 
		protected System.Drawing.Point GetComboBoxCenterPoint()
		{
			// Editable combo boxes without a TextBox child peer keep this fallback point near the
			// top-left corner.
			System.Drawing.Point retVal = new System.Drawing.Point(1,1);
			if(myTestObject.IsEditable)
			{
				ComboBoxAutomationPeer peer = new ComboBoxAutomationPeer(myTestObject);
				System.Collections.Generic.List<AutomationPeer> childPeers = peer.GetChildren();
				
				if(childPeers!=null)
				{
					foreach (AutomationPeer child in childPeers)
					{
						if(child is TextBoxAutomationPeer)
						{
							System.Windows.Rect textScreenRect = child.GetBoundingRectangle();
							System.Windows.Rect comboScreenRect = peer.GetBoundingRectangle();
							// The arrow area is taken as the combo width left over to the right of
							// the text box, at full combo height.
							System.Windows.Size arrowSize = new System.Windows.Size(comboScreenRect.Width - textScreenRect.Width, comboScreenRect.Height);
							System.Windows.Rect arrowScreenRect = new System.Windows.Rect(textScreenRect.TopRight, arrowSize);
							// The point is the arrow's centre relative to the combo box; for a
							// 120-wide combo with a 100-wide text box and height 22, it is (110,
							// 11).
							System.Windows.Point mid = new System.Windows.Point((int)(textScreenRect.Width + arrowScreenRect.Width/2 ), (int)(arrowScreenRect.Height/2));
							retVal = WpfConverter.GetNetPoint(mid);
							break;
						}
					}
				}
			}
			else
			{
				System.Windows.Size comboSize = this.myTestObject.RenderSize;
				// A non-editable combo box is clicked at the centre of its rendered size, for
				// example (60, 11) for a 120 by 22 box.
				retVal = new System.Drawing.Point((int) (comboSize.Width/2), (int) (this.myTestObject.RenderSize.Height/2));
				return retVal;
			}
			return retVal;
		}
		
        /// <summary>Gets the subitem rect in the coordinates of the client visible area
		/// of the provided WpfSubitemInfo.
		/// </summary>
		/// <param name="info">The WpfSubitemInfo from which to get the subitem rect.</param>
		/// <returns>The subitem rect in the coordinates of the client visible area
		/// of the provider WpfSubitemInfo.</returns>
		public override System.Drawing.Rectangle GetClippedSubitemRect(WpfSubitemInfo info)
		{
			System.Drawing.Rectangle ret = NullRectangle;
			// Scroll subitems are handled entirely by the base class.
			if(info is WpfScrollSubitemInfo)
			{
				return base.GetClippedSubitemRect(info);
			}
			
			ComboBoxAutomationPeer comboBoxPeer = new ComboBoxAutomationPeer(myTestObject);
			ListBoxItemAutomationPeer lbItmsCtrlPeer = new ListBoxItemAutomationPeer(info.GetUIElement(), comboBoxPeer);
			
			try
			{
				// An item reported offscreen gets the null rectangle; if the offscreen check
				// throws, the failure is only logged and the rectangle is still computed.
				if(lbItmsCtrlPeer.IsOffscreen())
				{
					return NullRectangle;
				}
			}
			catch(Exception e)
			{
				if(FtDebug.DEBUG)
				{
					debug.warning("Exception while checking offscreen : " + e.Message);
				}
			}
			
			System.Windows.Rect rect = info.GetSubitemRect();

			// The stored subitem rectangle is relative to the item holding its UI element, so its
			// location is mapped to the screen through that item.
			System.Windows.Rect screenRect = new System.Windows.Rect(GetItemContainerOf(info.GetUIElement()).PointToScreen(rect.Location), rect.Size);
			return WpfConverter.GetNetRectangle(screenRect);
		}
		
		private static Visual GetItemContainerOf(Visual element)
		{
			DependencyObject current = element;
			while(current != null && !(current is ListBoxItem))
			{
				current = VisualTreeHelper.GetParent(current);
			}
			return current != null ? (Visual)current : element;
		}
		
		/// <summary>Returns the data of the element using ContentControlDataFormatter.</summary>
		/// <param name="element">Container element.</param>
		/// <param name="textOnly">true to get only text data, false for complete data.</param>
		/// <returns>Stringifed data.</returns>
		protected override String GetItemData(FrameworkElement element, Boolean textOnly)
		{
			// Only ListBoxItem containers are formatted through their content here; anything else
			// goes to the base formatter.
			if(!(element is ListBoxItem))
			{
				return base.GetItemData(element,textOnly);
			}
			String retVal = GetContentDataInStringFormat((ContentControl)element, textOnly);
			return retVal;
		}
		
		/// <summary>
		/// Returns the clickable rectangle in the specified element.
		/// </summary>
		/// <param name="frameworkElem">The element.</param>
		/// <returns>The clickable rectangle.</returns>
		protected override System.Windows.Rect GetClickableRect(FrameworkElement frameworkElem)
		{
			System.Windows.Rect retRect = new System.Windows.Rect(0,0,frameworkElem.RenderSize.Width,frameworkElem.RenderSize.Height);
			System.Windows.Rect textRect = System.Windows.Rect.Empty;
			System.Windows.Rect imageRect = System.Windows.Rect.Empty;
			
			FrameworkElementAutomationPeer elementPeer = new FrameworkElementAutomationPeer(frameworkElem);
			System.Collections.Generic.List<AutomationPeer> childPeers = elementPeer.GetChildren();
			// The first TextBlock wins and ends the loop; an image is kept only as a fallback, and
			// only the first image is taken.
			foreach(AutomationPeer child in childPeers)
			{
				if(child is TextBlockAutomationPeer)
				{
					textRect = child.GetBoundingRectangle();
					textRect = new System.Windows.Rect(frameworkElem.PointFromScreen(textRect.Location), textRect.Size);
					break;
				}
				else if(imageRect==System.Windows.Rect.Empty && child is ImageAutomationPeer)
				{
	                imageRect = child.GetBoundingRectangle();
					imageRect = new System.Windows.Rect(frameworkElem.PointFromScreen(imageRect.Location), imageRect.Size);
                }
			}
			// Text takes priority over an image; with neither, the whole element from its origin
			// to its rendered size is clickable.
			if(textRect != System.Windows.Rect.Empty)
			{
                retRect = textRect;
			}
            else if(imageRect != System.Windows.Rect.Empty)
			{
                retRect = imageRect;
			}
			
			return retRect;
		}
	}    
	/// <summary>
	/// DataStructure class to handle Subitem information for subitem of WPF ComboBox and 
	/// hold the details of that subitem
	/// </summary>
	public class WpfComboBoxSubitemInfo : WpfSubitemInfo
	{
		/// <summary>
		/// The Constructor
		/// </summary>
		public WpfComboBoxSubitemInfo() 
		{
		}
		
		/// <summary>
		/// The Constructor
		/// </summary>
		/// <param name="index">Index of the subitem element in the UIElements.GetChildren</param>
		public WpfComboBoxSubitemInfo(int index) 
		{
		    this.itemIndex = index;
		}
	
		/// <summary>
		/// The method to set the combobox open or not. Sets to true 
		/// </summary>
		/// <param name="DropDowm">The boolean indicating DropDown Open.</param>
		public void SetDropDown(bool DropDowm)
		{
			this.isDropDown = DropDowm;
		}
		
		/// <summary>
		/// The method to set boolean if the subitem is Text or Index. 
		/// </summary>
		/// <param name="IsTextOrIndex">The boolean indicating value of IsTextOrIndex.</param>
		public void SetTextOrIndex(bool IsTextOrIndex)
		{
			this.isTextOrIndex = IsTextOrIndex;
		}
		
		/// <summary>
		/// The method to set the item index of the subitem
		/// </summary>
		/// <param name="Index">The int denoting the index to set.</param>
		public void SetItemIndex(int Index)
		{
			this.itemIndex = Index;
		}
		
		/// <summary>
		/// The method to get whether combobox is open or not
		/// </summary>
		/// <returns>bool value denoting combobox is drop down open.</returns>
		public bool IsDropDown()
		{
			return this.isDropDown;
		}
		
		/// <summary>
		/// The method to get whether the subitem is Text or Index
		/// </summary>
		/// <returns>bool value denoting whether subitem is Text or Index.</returns>
		public bool IsTextOrIndex()
		{
			return this.isTextOrIndex;
		}
		
		/// <summary>
		/// The Method to get the item index of the subitem
		/// </summary>
		/// <returns>int value denoting item index of the subitem.</returns>
		public int GetItemIndex()
		{
			return this.itemIndex;
		}
		
		/// <summary>
		/// Indicates whether this is a Text or an Index.
		/// </summary>
		protected Boolean isTextOrIndex = false;
		
		/// <summary>
		/// Indicates whether this is a drop down.
		/// </summary>
		protected Boolean isDropDown = false;
		
		/// <summary>
		/// The stored index of the combo box item. 
		/// </summary>
		protected int itemIndex = -1;
		
	}
}

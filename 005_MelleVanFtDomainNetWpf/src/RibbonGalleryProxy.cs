/*
 * Wraps a WPF RibbonGallery and lists its categories, and the text of every item across them, by
 * reading the logical children of the gallery and then of each category.
 */
namespace MelleVan.Ft.Domain.Net.Wpf
{
    using MelleVan.Ft;
    using System.Collections;
    using MelleVan.Ft.Script;
    using System;
    using System.Windows.Controls.Ribbon;
    using System.Windows.Controls;
    using MelleVan.Ft.Domain;

    public class RibbonGalleryProxy : ItemsControlProxy
    {
        /// <summary>
        /// Stays null when the test object is not a RibbonGallery.
        /// </summary>
        RibbonGallery ribbonGallery;

        public RibbonGalleryProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is RibbonGallery)
            {
                ribbonGallery = theTestObject as RibbonGallery;
            }
        }

        public override string GetRole()
        {
            return "RibbonGallery";
        }

        /// <summary>
        /// Get All Ribbon Gallery Categories
        /// </summary>
        /// <returns>RibbonGalleryCategory array</returns>
        RibbonGalleryCategory[] GetGalleryCategories()
        {
            return WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryCategory>(ribbonGallery);
        }

        /// <summary>
        /// Get All The RibbonGalleryitem items text
        /// </summary>
        /// <returns>arraylist - Item1Text,item2Text.....</returns>
        ArrayList GetAllGalleryItemsText()
        {
            ArrayList accItems = new ArrayList();

            RibbonGalleryCategory[] galleryCategories = WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryCategory>(ribbonGallery);

            // Texts come out category by category, in logical-child order. Items whose
            // GetTextContent result is null are left out, so the list can be shorter than the
            // number of items.
            foreach (RibbonGalleryCategory rbn in galleryCategories)
            {
                RibbonGalleryItem[] galleryItems = WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryItem>(rbn);

                foreach (RibbonGalleryItem rgItem in galleryItems)
                {
                    String itemText = GetTextContent(rgItem);
                    if (itemText != null)
                    {
                        accItems.Add(itemText);
                    }
                }
            }
            return accItems;
        }

    }
}

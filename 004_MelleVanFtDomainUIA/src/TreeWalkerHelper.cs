using System.Windows.Automation;

namespace MelleVan.Ft.Domain.UIA
{
    /// <summary>
    /// TreeWalkerHelper Class holds the different View Walkers for walking through the 
    /// Automation tree
    /// </summary>
    public class TreeWalkerHelper
    {
        /// <summary>
        /// The three walkers are taken once from the UI Automation static views and shared by every
        /// caller.
        /// </summary>
        private static TreeWalker controlTreeWalker = TreeWalker.ControlViewWalker;
        private static TreeWalker contentViewTreeWalker = TreeWalker.ContentViewWalker;
        private static TreeWalker rawViewTreeWalker = TreeWalker.RawViewWalker;

        /// <summary>
        /// Returns the TreeWalker for the specified TreeWalkerType
        /// </summary>
        /// <param name="type">TreeWalkerType</param>
        /// <returns>TreeWalker</returns>
        public static TreeWalker GetTreeWalker(TreeWalkerType type)
        {
            // Stays null for any TreeWalkerType value not handled below, so callers must check for
            // null.
            TreeWalker walker = null;
            
            
            switch (type)
            {
                case TreeWalkerType.Content:
                    walker = contentViewTreeWalker;
                    break;

                case TreeWalkerType.Control:
                    walker = controlTreeWalker;
                    break;

                case TreeWalkerType.Raw:
                    walker = rawViewTreeWalker;
                    break;

            }

            return walker;
        }
        
    }
}

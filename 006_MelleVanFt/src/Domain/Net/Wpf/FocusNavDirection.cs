/*
 * Subitem naming a focus navigation direction by string. DOWN is its only predefined value.
 */
using System;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    public class FocusNavDirection : Subitem{
        public const string DOWN = "DOWN";

        private string focusNavDir;

        public FocusNavDirection(string focusNavDir){
            this.focusNavDir = focusNavDir;
        }

        /// <summary>
        /// Maps a null direction to an empty string, so ToString and IsDown never see null.
        /// </summary>
        public virtual String GetFocusNavigationDirection(){
            if(focusNavDir != null){
                return focusNavDir; 
            } else {
                return "";
            }
        }

        public static FocusNavDirection GetDown(){
            return new FocusNavDirection(FocusNavDirection.DOWN);
        }
        public virtual bool IsDown(){
            return GetFocusNavigationDirection().Equals(FocusNavDirection.DOWN);
        }
        /// <summary>
        /// Unlike IsDown, this reads the field directly and so needs a non-null direction.
        /// </summary>
        public bool IsPredefinedFocusNavDir(){
            return focusNavDir.Equals(FocusNavDirection.DOWN);
        }

        public override string ToString() {
            return GetFocusNavigationDirection();
        }

    }
}

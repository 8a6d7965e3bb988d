/*
 * Drives a top-level UI Automation window: focus, keyboard input, closing, visual state, moving
 * and resizing. Window and transform patterns come from getPatternForTopWindow, which tries the
 * element's own pattern first and then the ancestor directly below the desktop that
 * GetTopParentElement finds. Keyboard input first activates the window, restoring it if minimised.
 * On the base channel it then emits keys through a native TopLevelWindow; on any other channel it
 * throws a ChannelSwitchException carrying a runnable that repeats the emission. The
 * state-changing methods do nothing when no pattern is found and rethrow automation failures as
 * plain Exceptions.
 */
using System;
using System.Drawing;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using System.Windows.Automation;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Object.Interfaces;

namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    using Point = System.Drawing.Point;
    public class WindowProxy : ContentControlProxy, ITopWindow, IFrame, IGraphical
    {
        public WindowProxy(UIATestDomainImplementation domain, Object theTestObject) : base(domain, theTestObject)
        {
            debug.debug("Window proxy.");
        }

        public override String GetRole()
        {
            return "Window";
        }

        public override String GetTestObjectClassName()
        {
            return "TopLevelSubitemTestObject";
        }

        /// <summary>
        /// Not supported for windows and always throws.
        /// </summary>
        public void ClickDisabled()
        {
            throw new UnsupportedMethodException("void ClickDisabled()");
        }

        /// <summary>
        /// Runnable carried by the ChannelSwitchException from InputKeys; Send emits the stored
        /// keys with KeyEmit and returns null.
        /// </summary>
        private class InputKeysMessage : ChannelRunnable
        {
            private TopLevelWindow top;
            private String keys;

            public InputKeysMessage(TopLevelWindow top, String keys)
            {
                this.top = top;
                this.keys = keys;
            }

            public override Object Send()
            {
                if (top != null)
                {
                    top.KeyEmit(keys);
                }
                return null;
            }
        }

        /// <summary>
        /// Counterpart used by InputChars that differs only in calling KeyEmitUninterpreted.
        /// </summary>
        private class InputCharsMessage : ChannelRunnable
        {
            private TopLevelWindow top;
            private String keys;

            public InputCharsMessage(TopLevelWindow top, String keys)
            {
                this.top = top;
                this.keys = keys;
            }

            public override Object Send()
            {
                if (top != null)
                {
                    top.KeyEmitUninterpreted(keys);
                }
                return null;
            }
        }

        public void InputChars(String characters)
        {
            // The element's native window handle is wrapped before Activate runs, so both branches
            // below use the same window object.
            TopLevelWindow top = new TopLevelWindow((long)myTestObject.Current.NativeWindowHandle);
            this.Activate();
            // Only the base channel emits directly; elsewhere the work is packaged into an
            // InputCharsMessage and thrown so that its Send can run it.
            if (TestContext.GetBaseChannel().IsCurrentChannel())
            {
                if (top != null)
                {
                    top.KeyEmitUninterpreted(characters);
                }
                else
                {
                    debug1.Error("InputChars failed! Toplevel window has null window handle.", (Object[])null);
                }

            }
            else
            {
                throw new ChannelSwitchException(new InputCharsMessage(top, characters));
            }
        }

        /// <summary>
        /// Same flow as InputChars, but emits through KeyEmit and has no error log on the null
        /// branch.
        /// </summary>
        public void InputKeys(String keys)
        {
            TopLevelWindow top = new TopLevelWindow((long)myTestObject.Current.NativeWindowHandle);
            this.Activate();
            if (TestContext.GetBaseChannel().IsCurrentChannel())
            {
                if (top != null)
                {
                    top.KeyEmit(keys);
                }
            }
            else
            {
                throw new ChannelSwitchException(new InputKeysMessage(top, keys));
            }
        }

        /// <summary>
        /// Climbs the control-view tree until the next parent is the desktop and returns the
        /// element just below it. Example: for a button inside a pane inside a window, it returns
        /// the window, and a top-level window returns itself. Returns null when called on the
        /// desktop root.
        /// </summary>
        protected AutomationElement GetTopParentElement()
        {
            debug.debug("GetTopParent : " + myTestObject);

            TreeWalker walker = TreeWalker.ControlViewWalker;
            AutomationElement topElement = null;

            AutomationElement element = myTestObject;
            if (AutomationElement.RootElement == element)
            {
                debug.debug("GetTopParent : This is the desktop.. we should not be here.");
                return null;
            }

            while (true)
            {
                topElement = walker.GetParent(element);
                if (topElement == AutomationElement.RootElement)
                {
                    debug.debug("GetTopParent, found desktop, breaking");
                    break;
                }
                element = topElement;
            }
            debug.debug("GetTopParent name : " + element.Current.Name);
            debug.debug("GetTopParent handle : " + element.Current.NativeWindowHandle);
            return element;
        }

        /// <summary>
        /// Restores a minimised window before focusing its top-level ancestor. IsIconified throws
        /// when no WindowPattern is found, so Activate fails for such elements, and InputKeys and
        /// InputChars fail with it.
        /// </summary>
        public void Activate()
        {
            debug.debug("Windowproxy, activate2");
            if (this.IsIconified())
            {
                this.Restore();
            }

            AutomationElement element = GetTopParentElement();
            element.SetFocus();
        }

        /// <summary>
        /// Tries the pattern on this element first and only then on the top-level ancestor. It
        /// returns null if neither supports the pattern, which callers treat as nothing to do.
        /// </summary>
        private Object getPatternForTopWindow(AutomationPattern pattern)
        {
            if (FtDebug.DEBUG)
                debug.debug("get pattern for top wind : " + pattern.ProgrammaticName);
            Object obj = AutomationHelper.GetControlPattern(myTestObject, pattern);
            if (obj == null)
            {
                if (FtDebug.DEBUG)
                    debug.debug("This is not a top level window, get top parent");
                AutomationElement topElement = GetTopParentElement();
                obj = AutomationHelper.GetControlPattern(topElement, pattern);
            }
            return obj;
        }

        /// <summary>
        /// InvalidOperationException and ElementNotAvailableException are logged and rethrown as a
        /// plain Exception whose message embeds the original. Maximize, Minimize, Move, Resize and
        /// Restore follow the same shape.
        /// </summary>
        public void Close()
        {
            if (FtDebug.DEBUG)
                debug.debug("Closing window.");
            WindowPattern windowPattern = (WindowPattern)getPatternForTopWindow(WindowPattern.Pattern);

            if (windowPattern != null)
            {
                try
                {
                    windowPattern.Close();
                    if (FtDebug.DEBUG)
                        debug.debug("window closed.");
                }
                catch (InvalidOperationException e)
                {
                    debug.error("Exception while closing window: " + e);
                    throw new Exception("Exception while closing window: " + e);
                }
                catch (ElementNotAvailableException e)
                {
                    debug.error("Exception while closing window: " + e);
                    throw new Exception("Exception while closing window: " + e);
                }
            }

        }

        public void ContextHelp()
        {
            throw new UnsupportedMethodException("void ContextHelp()");
        }

        /// <summary>
        /// True only when the window visual state is Minimized. Unlike the other methods, a missing
        /// WindowPattern throws here instead of returning quietly.
        /// </summary>
        public bool IsIconified()
        {
            if (FtDebug.DEBUG)
                debug.debug("is iconified window.");
            WindowPattern windowPattern = (WindowPattern)this.getPatternForTopWindow(WindowPattern.Pattern);
            if (windowPattern != null)
            {
                if (FtDebug.DEBUG)
                    debug.debug("Window visual state : " + windowPattern.Current.WindowVisualState);
                return (WindowVisualState.Minimized == windowPattern.Current.WindowVisualState);
            }

            throw new Exception("The method IsIconified is not supported." + "");
        }

        /// <summary>
        /// Sets the visual state to Maximized; Minimize and Restore differ only in the target
        /// state, with Normal being the restored one.
        /// </summary>
        public void Maximize()
        {
            if (FtDebug.DEBUG)
                debug.debug("Maxmize window.");
            WindowPattern windowPattern = (WindowPattern)getPatternForTopWindow(WindowPattern.Pattern);

            if (windowPattern != null)
            {
                try
                {
                    windowPattern.SetWindowVisualState(WindowVisualState.Maximized);
                    if (FtDebug.DEBUG)
                        debug.debug("window maximized.");
                }
                catch (InvalidOperationException e)
                {
                    debug.error("Exception while maximizing window: " + e);
                    throw new Exception("Exception while maximizing window: " + e);
                }
                catch (ElementNotAvailableException e)
                {
                    debug.error("Exception while maximizing window: " + e);
                    throw new Exception("Exception while maximizing window: " + e);
                }
            }
        }

        public void Minimize()
        {
            if (FtDebug.DEBUG)
                debug.debug("Minimize window.");
            WindowPattern windowPattern = (WindowPattern)getPatternForTopWindow(WindowPattern.Pattern);

            if (windowPattern != null)
            {
                try
                {
                    windowPattern.SetWindowVisualState(WindowVisualState.Minimized);
                    if (FtDebug.DEBUG)
                        debug.debug("window minimized.");
                }
                catch (InvalidOperationException e)
                {
                    debug.error("Exception while Minimizing window: " + e);
                    throw new Exception("Exception while Minimizing window: " + e);
                }
                catch (ElementNotAvailableException e)
                {
                    debug.error("Exception while Minimizing window: " + e);
                    throw new Exception("Exception while Minimizing window: " + e);
                }
            }
        }

        /// <summary>
        /// The integer coordinates are widened to double for TransformPattern.Move; a window
        /// without a TransformPattern is left where it is.
        /// </summary>
        public void Move(Point pt)
        {
            if (FtDebug.DEBUG)
                debug.debug("moving window : " + pt.X + ", " + pt.Y);
            TransformPattern transformPattern = getPatternForTopWindow(TransformPattern.Pattern) as TransformPattern;

            if (transformPattern != null)
            {
                try
                {
                    transformPattern.Move((Double)pt.X, (Double)pt.Y);
                    if (FtDebug.DEBUG)
                        debug.debug("window moved.");
                }
                catch (InvalidOperationException e)
                {
                    debug.error("Exception while moving window: " + e);
                    throw new Exception("Exception while moving window: " + e);
                }
                catch (ElementNotAvailableException e)
                {
                    debug.error("Exception while moving window: " + e);
                    throw new Exception("Exception while moving window: " + e);
                }
            }
        }

        /// <summary>
        /// Width and height are widened to double for TransformPattern.Resize; without a
        /// TransformPattern the call does nothing.
        /// </summary>
        public void Resize(int width, int height)
        {
            if (FtDebug.DEBUG)
                debug.debug("resizing window : " + width + ", " + height);
            TransformPattern transformPattern = getPatternForTopWindow(TransformPattern.Pattern) as TransformPattern;

            if (transformPattern != null)
            {
                try
                {
                    transformPattern.Resize((Double)width, (Double)height);
                    if (FtDebug.DEBUG)
                        debug.debug("window resized.");
                }
                catch (InvalidOperationException e)
                {
                    debug.error("Exception while resizing window: " + e);
                    throw new Exception("Exception while resizing window: " + e);
                }
                catch (ElementNotAvailableException e)
                {
                    debug.error("Exception while resizing window: " + e);
                    throw new Exception("Exception while resizing window: " + e);
                }
            }
        }

        /// <summary>
        /// Sets the visual state to Normal, which is how Activate brings back a minimised window.
        /// </summary>
        public void Restore()
        {
            if (FtDebug.DEBUG)
                debug.debug("restore window.");
            WindowPattern windowPattern = (WindowPattern)getPatternForTopWindow(WindowPattern.Pattern);

            if (windowPattern != null)
            {
                try
                {
                    windowPattern.SetWindowVisualState(WindowVisualState.Normal);
                    if (FtDebug.DEBUG)
                        debug.debug("window restored.");
                }
                catch (InvalidOperationException e)
                {
                    debug.error("Exception while restoring window: " + e);
                    throw new Exception("Exception while restoring window: " + e);
                }
                catch (ElementNotAvailableException e)
                {
                    debug.error("Exception while restoring window: " + e);
                    throw new Exception("Exception while restoring window: " + e);
                }
            }
        }
    }
}

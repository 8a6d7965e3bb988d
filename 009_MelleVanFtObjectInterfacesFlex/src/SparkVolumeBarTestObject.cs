/*
 * Wraps a volume bar on top of the slider test object and adds two actions that take no arguments,
 * open and muteChange. Each is sent by name to the proxy through the GUI-delay path, and the
 * constructors forward straight to the base class.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Object.Interfaces.Flex
{
    /// <summary>
    /// API class for testing objects of type {com.rational.test.ft.rational_ft.SparkVolumeBar}.
    /// </summary>
    public class SparkVolumeBarTestObject :  FlexSliderTestObject
    {
        
        public SparkVolumeBarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SparkVolumeBarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SparkVolumeBarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SparkVolumeBarTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : 
                base(@ref)
        {
        }
        
        public SparkVolumeBarTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        /// <summary>
        /// Opens the SparkVolumeBar drop-down mode volume bar.
        /// </summary>
        public  void open()
        {
            // Unlike the virtual methods of the other wrappers here, open and muteChange are not
            // virtual. A subclass can hide them with new but cannot override them.
            this.InvokeProxyWithGuiDelay("open");
        }
        
        /// <summary>
        /// Mutes the volume.
        /// </summary>
        public  void muteChange()
        {
            // No argument is passed, so callers cannot choose a volume level or a mute state
            // through this method.
            this.InvokeProxyWithGuiDelay("muteChange");
        }
    }
}

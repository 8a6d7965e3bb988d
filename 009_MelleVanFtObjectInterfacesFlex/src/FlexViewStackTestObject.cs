/*
 * Wraps a view stack control for test scripts and adds no members of its own. Each of its five
 * constructors forwards its arguments unchanged to FlexContainerTestObject, so all behaviour comes
 * from that base class.
 */
using System;
using System.Runtime.CompilerServices;
using MelleVan.Ft.Script;
using MelleVan.Ft.Io;
using MelleVan.Ft.Object;
using MelleVan.Ft.Valid;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Vp;
namespace MelleVan.Ft.Object.Interfaces.Flex
{
	public class FlexViewStackTestObject : FlexContainerTestObject
	{
		public FlexViewStackTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}
		public FlexViewStackTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}
		/// <summary>
		/// scriptCommandFlags is passed through as a long without being read here.
		/// </summary>
		public FlexViewStackTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public FlexViewStackTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public FlexViewStackTestObject(TestObject obj) : base(obj)
		{
		}
	}
}

/*
 * Domain-level proxy that exposes no properties or test data: the table getters return null,
 * property reads and weight lookups throw PropertyNotFoundException, and writes throw
 * PropertyAccessException.
 */
using System;
using System.Collections;
using MelleVan.Ft.Domain.UIA;
using MelleVan.Ft.Support.UIA;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.UIA
{
	using Object = System.Object;
	public class UIADomainProxy : DomainProxy
	{
		public UIADomainProxy(Object theObjectInTheSUT) : base(theObjectInTheSUT) 
		{
		}
		
		public override Hashtable GetProperties() 
		{
			// Callers receive null rather than an empty table, so they must check for null before
			// enumerating.
			return null;
		}

		public override Object GetProperty(string propertyName)  
		{
			throw new MelleVan.Ft.PropertyNotFoundException(propertyName);
		}		

		public override Hashtable GetRecognitionProperties() 
		{
			return null;
		}

		public override int GetRecognitionPropertyWeight(string propertyName)  
		{
			throw new MelleVan.Ft.PropertyNotFoundException(propertyName);
		}		
		
		public override Hashtable GetStandardProperties() 
		{
			return null;
		}
		
		public override Hashtable GetTestDataTypes() 
		{
			return null;
		}
		
		public override void SetProperty(string propertyName, Object value)  
		{
			throw new MelleVan.Ft.PropertyAccessException(Message.Fmt("netdomainproxy.setproperty"));
		}

		public override bool ShouldBeMapped() 
		{
			// This throws instead of answering, so any call to ShouldBeMapped on this proxy fails
			// with ApplicationException.
			throw new System.ApplicationException("UIADomainProxy.shouldBeMapped was called!");
		}
	}
}

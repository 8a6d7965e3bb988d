using System;
using System.Collections;
using System.IO;
using MelleVan.Ft.Domain.UIA;
using MelleVan.Ft.Sys;
using Xunit;

namespace Tests.UIA
{
	/// <summary>
	/// The part of the UI Automation domain that runs without UI Automation: the host hands the
	/// domain its proxy registrations, which build the domain's proxy map. Everything past that
	/// needs UIAutomationClient, which Mono lacks.
	/// </summary>
	public class UIADomainTests
	{
		[Fact]
		public void ShippedRegistrationsBuildTheProxyMapAndNameProxiesItCanConstruct()
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UIAProxyRegistrations.txt");
			UIATestDomainImplementation domain = new UIATestDomainImplementation();
			ProxyRegistrations.RegisterWith(domain, path);

			ArrayList registrations = ProxyRegistrations.Read(path);
			Assert.NotEmpty(registrations);
			foreach (Proxy2 registration in registrations)
			{
				// Resolved as UIAProxyMap resolves a proxy name; one that fails would silently give the generic proxy.
				string qualifiedName = FtReflection.GetQualifiedNameForType(registration.GetProxy());
				Assert.True(qualifiedName != null, registration.GetProxy());
				Type proxyType = FtReflection.GetTypeForQualifiedName(qualifiedName);
				Type baseType = proxyType;
				while (baseType != null && baseType != typeof(AutomationElementProxy))
					baseType = baseType.BaseType;
				Assert.True(baseType != null, registration.GetProxy());
				Assert.NotNull(FtReflection.GetConstructor(proxyType, new Type[] { typeof(UIATestDomainImplementation), typeof(object) }));
				foreach (string controlType in registration.GetClasses())
					Assert.StartsWith("ControlType.", controlType);
			}
		}
	}
}

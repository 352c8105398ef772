using System;
using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
	// What the compiler looks for to make a module initializer; .NET Framework 4.8 lacks it.
	[AttributeUsage(AttributeTargets.Method)]
	sealed class ModuleInitializerAttribute : Attribute { }
}

namespace TourClient.Tests
{
	/// <summary>
	/// The test runner runs the tests in a second AppDomain. There Mono's System.Web, once started
	/// (by the first web service call), answers the program's settings from the web configuration,
	/// which has none of them: every setting read after a web service call comes back empty. The
	/// program itself runs in the first AppDomain, where this does not happen. So before any test,
	/// System.Web is started and the settings are read from the test's .config file again.
	/// </summary>
	static class MonoSettings
	{
		[ModuleInitializer]
		internal static void ReadSettingsFromTheConfigFile()
		{
			RuntimeHelpers.RunClassConstructor(typeof(System.Web.HttpRuntime).TypeHandle);
			object fromConfigFile = Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
			typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { fromConfigFile });
		}
	}
}

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace RalneVo.CadOpti.v2.Properties
{
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class Resources
	{
		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (ReferenceEquals(Resources.resourceMan, null))
				{
					Resources.resourceMan = new ResourceManager("RalneVo.CadOpti.v2.Properties.Resources", typeof(Resources).Assembly);
				}
				return Resources.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Resources.resourceCulture;
			}
			set
			{
				Resources.resourceCulture = value;
			}
		}

		internal static string s0000
		{
			get
			{
				return Resources.ResourceManager.GetString("s0000", Resources.resourceCulture);
			}
		}

		internal static string s0001
		{
			get
			{
				return Resources.ResourceManager.GetString("s0001", Resources.resourceCulture);
			}
		}

		internal static string s0002
		{
			get
			{
				return Resources.ResourceManager.GetString("s0002", Resources.resourceCulture);
			}
		}

		internal static string s0003
		{
			get
			{
				return Resources.ResourceManager.GetString("s0003", Resources.resourceCulture);
			}
		}

		internal static string s0004
		{
			get
			{
				return Resources.ResourceManager.GetString("s0004", Resources.resourceCulture);
			}
		}

		internal static string s0005
		{
			get
			{
				return Resources.ResourceManager.GetString("s0005", Resources.resourceCulture);
			}
		}

		internal static string s0006
		{
			get
			{
				return Resources.ResourceManager.GetString("s0006", Resources.resourceCulture);
			}
		}

		internal static string s0050
		{
			get
			{
				return Resources.ResourceManager.GetString("s0050", Resources.resourceCulture);
			}
		}

		internal static string s0051
		{
			get
			{
				return Resources.ResourceManager.GetString("s0051", Resources.resourceCulture);
			}
		}

		internal static string s0052
		{
			get
			{
				return Resources.ResourceManager.GetString("s0052", Resources.resourceCulture);
			}
		}

		internal static string s0053
		{
			get
			{
				return Resources.ResourceManager.GetString("s0053", Resources.resourceCulture);
			}
		}

		internal static string s0054
		{
			get
			{
				return Resources.ResourceManager.GetString("s0054", Resources.resourceCulture);
			}
		}

		internal static string s0055
		{
			get
			{
				return Resources.ResourceManager.GetString("s0055", Resources.resourceCulture);
			}
		}

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;
	}
}

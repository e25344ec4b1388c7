using System;
using System.Globalization;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Drawing;
using System.Resources;

namespace DPRSInterface.Properties
{
	[DebuggerNonUserCode]
	[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	public class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public Resources()
		{
		}

/// <summary>
///
///        Returns the cached ResourceManager instance used by this class.
///
/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				ResourceManager temp;
				if(ReferenceEquals(resourceMan, null)) 
				{
					temp = new ResourceManager("DPRSInterface.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return  resourceMan;
			}
		}

/// <summary>
///
///        Overrides the current thread's CurrentUICulture property for all
///        resource lookups using this strongly typed resource class.
///
/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return  resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		public static System.Drawing.Bitmap favicon1
		{
			get
			{
				Object obj = ResourceManager.GetObject("favicon1", resourceCulture);
				return  ((Bitmap) (obj));
			}
		}
	}
}

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class AboutViewModel
    {
        public string ProductName
        {
            get
            {
                // Non-inherited attribute lookup; an assembly without AssemblyProductAttribute
                // yields an empty string rather than throwing.
                object[] attribute = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                return attribute.Length == 0 ? string.Empty : ((AssemblyProductAttribute)attribute[0]).Product;
            }
        }
        public string Edition
        {
            get
            {
                return "Basic";
            }
        }
        public string Version
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        public string Copyright
        {
            get
            {
                object[] attribute = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                return attribute.Length == 0 ? string.Empty : ((AssemblyCopyrightAttribute)attribute[0]).Copyright;
            }
        }

        public string LicenseInfoLine1
        {
            get
            {
                return "License Info Line 1";
            }
        }

        public string LicenseInfoLine2
        {
            get
            {
                return "License Info Line 2";
            }
        }

        public string LicenseInfoLine3
        {
            get
            {
                return "License Info Line 3";
            }
        }

        public string LicenseInfoLine4
        {
            get
            {
                return "License Info Line 4";
            }
        }

        public ObservableCollection<AssemblyInfoViewModel> LoadedAssemblies { get; private set; }

        public AboutViewModel()
        {
            SetAssemblyInfoCollection();
        }

        private void SetAssemblyInfoCollection()
        {
            LoadedAssemblies = new ObservableCollection<AssemblyInfoViewModel>();
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            // Ordering by full name gives an alphabetical, repeatable list rather than load order.
            foreach (var assembly in assemblies.OrderBy(val => val.FullName))
            {
                try
                {
                    // Assemblies whose code base ends with System.dll are skipped; a dynamic
                    // assembly throws on CodeBase, falls into the empty catch and is still listed
                    // below.
                    if (assembly.CodeBase.EndsWith("System.dll", System.StringComparison.OrdinalIgnoreCase)) //excluded
                    {
                        continue;
                    }
                }
                catch (System.NotSupportedException) //dynamic assembly without a code base
                {
                }
                LoadedAssemblies.Add(new AssemblyInfoViewModel
                {
                    Name = assembly.GetName().Name, 
                    Version = assembly.GetName().Version.ToString()
                });
            }
        }
    }

}

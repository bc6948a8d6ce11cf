using System;
using System.Reflection;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>Lookups in an application calculation by group (component) name, as the input panel names its controls.</summary>
    internal static class ApplicationMethods
    {
        /// <summary>
        /// The input valueName of the group: "System" is the application's own inputs, any other
        /// group is the component of that name. Null when the group or value does not exist.
        /// </summary>
        internal static SSPValue GetSSPValue(string groupName, string valueName, IApplication calculation)
        {
            if (groupName == "System")
                return calculation.InputValues[valueName];

            ApplicationComponent component;
            if (!calculation.ApplicationComponents.TryGetValue(groupName, out component))
                return null;
            if (component is ApplicationBPHEComponent)
                return ((ApplicationBPHEComponent)component).Inputs[valueName];
            if (component is ApplicationNonBPHEComponent)
                return ((ApplicationNonBPHEComponent)component).Inputs[valueName];
            return null;
        }

        /// <summary>
        /// The result columns of the application named applicationName (its Name, or its Name
        /// without "Application" as the quickstarts name it): the outputs of its heat-exchanger
        /// components, each name once.
        /// </summary>
        internal static SSPValueCollection GetSystemColumns(string applicationName)
        {
            SSPValueCollection columns = new SSPValueCollection();
            foreach (Type type in Assembly.Load("SSP.Engine").GetTypes())
            {
                if (type.IsAbstract || !typeof(IApplication).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                    continue;
                IApplication application = (IApplication)Activator.CreateInstance(type);
                if (application.Name != applicationName && application.Name.Replace("Application", string.Empty).Trim() != applicationName)
                    continue;
                foreach (ApplicationComponent component in application.ApplicationComponents.Values)
                {
                    ApplicationBPHEComponent bphe = component as ApplicationBPHEComponent;
                    if (bphe == null)
                        continue;
                    foreach (SSPValue value in bphe.EmptyResult)
                        if (!columns.Contains(value.Name))
                            columns.Add(value);
                }
            }
            return columns;
        }
    }
}

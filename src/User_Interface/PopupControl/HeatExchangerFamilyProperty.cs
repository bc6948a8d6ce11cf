/*
 * Holds a heat exchanger family name for display with component-model metadata. One shared
 * instance is refilled by every call to Instance, and the read-only FamilyName property shows it
 * under the label Name.
 */
using System.ComponentModel;

namespace SELDALIX.SSP.User_Interface.PopupControl
{
    class HeatExchangerFamilyProperty
    {
        #region ConstructorAndDestructor
        /// <remarks>
        /// The constructor is hidden for any one other than the singleton object
        /// </remarks>
        protected HeatExchangerFamilyProperty()
        {
        }
        #endregion
        #region StaticObjectCreation
        public static HeatExchangerFamilyProperty Instance(string FamilyName)
        {
            if (_heExFamilyProp == null)
            {
                _heExFamilyProp = new HeatExchangerFamilyProperty();
            }
            // Each call overwrites the shared name, so a reference obtained earlier also shows the
            // latest value: after Instance("A") then Instance("B"), both references read B.
            _heExFamilyProp.m_FamilyName = FamilyName;
            return _heExFamilyProp;
        }
        private static HeatExchangerFamilyProperty _heExFamilyProp = new HeatExchangerFamilyProperty();
        #endregion
        [Description("Family Name of the Heatexchanger")]
        [DisplayName("Name")]
        public string FamilyName
        {
            get
            {
                return m_FamilyName;
            }
        }
        private string m_FamilyName;
    }
}

/*
 * Holds a heat exchanger's alias and its pass and plate limits for display with component-model
 * metadata. Instance reuses one shared object, overwrites all three values from its arguments and
 * returns that object. Every caller therefore sees whatever the most recent call stored. The
 * properties have only getters, so Instance is the only way to change them.
 */
using System.ComponentModel;
namespace SELDALIX.SSP.User_Interface.PopupControl
{
    class HeatExchangerProperty
    {
        #region ConstructorAndDestructor
        /// <remarks>
        /// The constructor is hidden for any one other than the singleton object
        /// </remarks>
        protected HeatExchangerProperty()
        {
        }
        #endregion
        #region StaticObjectCreation
        public static HeatExchangerProperty Instance(string Alias, int MaxPasses, int MaxPlates)
        {
            if (_heExProp == null)
            {
                _heExProp = new HeatExchangerProperty();
            }
            // All three fields are replaced together, so a caller who wants to change one value
            // must pass the current values for the others or they are lost.
            _heExProp.m_Alias = Alias;
            // The limits are stored as given, with no range check, so zero or negative counts pass
            // through unchanged.
            _heExProp.m_MaxPasses = MaxPasses;
            _heExProp.m_MaxPlates = MaxPlates;
            return _heExProp;
        }
        private static HeatExchangerProperty _heExProp = new HeatExchangerProperty();
        #endregion
        [Description("Name of the Heatexchanger")]
        [DisplayName("Alias")]
        public string Alias
        {
            get
            {
                return m_Alias;
            }
        }
        private string m_Alias;

        #region Properties
        [DisplayName("Max. Passes")]
        [Description("Maximum passes allowed")]
        public int MaxPasses
        {
            get
            {
                return m_MaxPasses;
            }
        }
        private int m_MaxPasses;

        [Description("Maximum plates allowed")]
        [DisplayName("Max. Plates")]
        public int MaxPlates
        {
            get
            {
                return m_MaxPlates;
            }
        }
        private int m_MaxPlates;
        #endregion
    }
}

/*
 * Registers the specialty-statistics context-menu providers with the host application. Load looks
 * up the static IContextMenuContainer extension for Feature and for GeometryElement. When none is
 * bound yet, it creates and binds a ContextMenuContainer, then adds one provider to each
 * container. SpecialtyStatAttrLoader is the assembly-level entry that hands out one plugin
 * instance.
 */
using TALDANEX.Frame;
using TALDANEX.Types;
using TALDANEX.Entities.FeatureEntity;
using TALDANEX.Map.Elements;

namespace TALDANEX.Plugin.SpecialtyStat
{
    public class SpecialtyStatPlugin:IPlugin
    {
        /// <summary>
        /// Set only after both providers are registered, so an exception inside Load leaves
        /// IsLoaded false.
        /// </summary>
        private bool m_Loaded = false;
        private string m_Name = "专业统计";

        #region IPlugin 成员

        bool TALDANEX.Frame.IPlugin.IsLoaded
        {
            get
            {
                return m_Loaded;
            }
        }

        void TALDANEX.Frame.IPlugin.Load( TALDANEX.Frame.Application TALDANEXApplication )
        {
            IContextMenuContainer tmpFeatureContainer = TALDANEXApplication.AppExtension.GetStaticExtension( typeof( Feature), typeof( IContextMenuContainer ) ) as IContextMenuContainer;

            // Creating the container here lets the plugin work whether or not some other code has
            // already bound one for Feature.
            if ( tmpFeatureContainer == null )
            {
                tmpFeatureContainer = new TALDANEX.Types.ContextMenuContainer();
                TALDANEXApplication.AppExtension.BindStaticExtension( typeof( Feature ), typeof( IContextMenuContainer ), tmpFeatureContainer );
            }
            tmpFeatureContainer.Add( new SpecialtyStatFeatrue( TALDANEXApplication ) );

            IContextMenuContainer tmpGeoContainer = TALDANEXApplication.AppExtension.GetStaticExtension( typeof( GeometryElement ), typeof( IContextMenuContainer ) ) as IContextMenuContainer;

            if ( tmpGeoContainer == null )
            {
                tmpGeoContainer = new TALDANEX.Types.ContextMenuContainer();
                TALDANEXApplication.AppExtension.BindStaticExtension( typeof( GeometryElement ), typeof( IContextMenuContainer ), tmpGeoContainer );
            }
            tmpGeoContainer.Add( new SpecialtyStatGeometryElement( TALDANEXApplication ) );
            m_Loaded = true;
        }

        string TALDANEX.Frame.IPlugin.Name
        {
            get 
            {
                return m_Name;
            }
        }

        /// <summary>
        /// Registered providers are not removed here.
        /// </summary>
        void TALDANEX.Frame.IPlugin.UnLoad()
        {

        }

        #endregion
    }

    public class SpecialtyStatAttrLoader : AssemblyPluginLoadAttribute
    {
        /// <summary>
        /// Each call returns a new one-element array holding a new plugin instance.
        /// </summary>
        public override TALDANEX.Frame.IPlugin[] GetPlugins()
        {
            TALDANEX.Frame.IPlugin[] tmpArray = new TALDANEX.Frame.IPlugin[1];
            tmpArray[ 0 ] = new SpecialtyStatPlugin();
            return tmpArray;
        }
    }
}

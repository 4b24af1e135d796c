/*
 * Offers the same specialty-statistics menu for map GeometryElement objects. It copies the
 * element's properties, class name, object id and geometry into a new Feature and delegates to a
 * fresh SpecialtyStatFeatrue. Only objects whose type is exactly GeometryElement get menus. The
 * returned items' clicks are handled by that new instance, which still shares the static result
 * window.
 */
using System.Windows.Forms;
using TALDANEX.Types;
using TALDANEX.Map.Elements;
using TALDANEX.Frame;
using TALDANEX.Map.MapView;
using TALDANEX.Entities.FeatureEntity;
using TALDANEX.Server.Agent;
using TALDANEX.Entities.GeoIssueEntity;

namespace TALDANEX.Plugin.SpecialtyStat
{
    public class SpecialtyStatGeometryElement:IContextMenuProvider
    {
        private TALDANEX.Frame.Application m_TALDANEXApplication = null;

        public SpecialtyStatGeometryElement(TALDANEX.Frame.Application TALDANEXApplication)
        {
            this.m_TALDANEXApplication = TALDANEXApplication;
        }

        #region IContextMenuProvider 成员

        void TALDANEX.Types.IContextMenuProvider.CheckMenus(ContextMenuStrip ContextMenu)
        {
        }

        ToolStripMenuItem[] TALDANEX.Types.IContextMenuProvider.GetMenus(object obj)
        {
            if ( null == obj ) return null;

            if ( typeof(GeometryElement) != obj.GetType()) return null;

            GeometryElement tmpEle = (GeometryElement)obj;

            //生成Feature对象
            Feature tmpFeature = new Feature();
            tmpFeature.CustomProperties.PropertyData = tmpEle.CustomProperties.PropertyData;
            tmpFeature.MetaClassName = tmpEle.MetaClassName;
            tmpFeature.ObjectID = tmpEle.ObjectID;
            tmpFeature.Geometry = tmpEle.Geometry;

            // A new provider per call is enough because it holds no state of its own beyond the
            // application reference.
            SpecialtyStatFeatrue tmpSpecialtyStatFeatrue = new SpecialtyStatFeatrue(this.m_TALDANEXApplication) ;

            return ((IContextMenuProvider)tmpSpecialtyStatFeatrue).GetMenus(tmpFeature);
        }

        #endregion
    }
}

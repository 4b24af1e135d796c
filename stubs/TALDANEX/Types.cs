// Stand-in for the TALDANEX platform (TALDANEX.Types): context menu providers and plain value types.
using System.Collections.Generic;
using System.Windows.Forms;

namespace TALDANEX.Types
{
    public interface IContextMenuProvider
    {
        void CheckMenus(ContextMenuStrip ContextMenu);
        ToolStripMenuItem[] GetMenus(object obj);
    }

    public interface IContextMenuContainer : IContextMenuProvider
    {
        void Add(IContextMenuProvider provider);
    }

    // Gathers the menus of all its providers; null when none of them has a menu for the object.
    public class ContextMenuContainer : IContextMenuContainer
    {
        private readonly List<IContextMenuProvider> m_Providers = new List<IContextMenuProvider>();

        public void Add(IContextMenuProvider provider)
        {
            m_Providers.Add(provider);
        }

        public void CheckMenus(ContextMenuStrip ContextMenu)
        {
            foreach (IContextMenuProvider provider in m_Providers) provider.CheckMenus(ContextMenu);
        }

        public ToolStripMenuItem[] GetMenus(object obj)
        {
            List<ToolStripMenuItem> menus = new List<ToolStripMenuItem>();
            foreach (IContextMenuProvider provider in m_Providers)
            {
                ToolStripMenuItem[] providerMenus = provider.GetMenus(obj);
                if (providerMenus != null) menus.AddRange(providerMenus);
            }
            return menus.Count == 0 ? null : menus.ToArray();
        }
    }

    public class CustomProperties
    {
        private Dictionary<string, object> m_PropertyData = new Dictionary<string, object>();

        public Dictionary<string, object> PropertyData
        {
            get { return m_PropertyData; }
            set { m_PropertyData = value; }
        }
    }

    public enum GeometryType
    {
        Other,
        Polyline,
        Polygon
    }
}

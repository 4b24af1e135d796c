// Stand-in for the TALDANEX platform (TALDANEX.Entities.FeatureEntity, TALDANEX.Map.Elements, TALDANEX.Entities.GeoIssueEntity):
// features, map elements and the specialty stats that the application server defines for a feature class.
using System.Collections.Generic;
using TALDANEX.Entities.Geometries;
using TALDANEX.Types;

namespace TALDANEX.Entities.FeatureEntity
{
    public class Feature
    {
        private readonly CustomProperties m_CustomProperties = new CustomProperties();

        public Geometry Geometry { get; set; }
        public CustomProperties CustomProperties { get { return m_CustomProperties; } }
        public string MetaClassName { get; set; }
        public int ObjectID { get; set; }

        public object GetAttrByName(string name)
        {
            object value;
            return CustomProperties.PropertyData.TryGetValue(name, out value) ? value : null;
        }
    }
}

namespace TALDANEX.Map.Elements
{
    public delegate void SelectedEventHandler();

    public class GeometryElement
    {
        private readonly CustomProperties m_CustomProperties = new CustomProperties();

        public Geometry Geometry { get; set; }
        public CustomProperties CustomProperties { get { return m_CustomProperties; } }
        public string MetaClassName { get; set; }
        public int ObjectID { get; set; }
    }
}

namespace TALDANEX.Entities.GeoIssueEntity
{
    public class SpecialtyStat
    {
        public string StatName { get; set; }
        public string[] Fields { get; set; }
    }

    public class SpecialtyStats
    {
        private readonly List<SpecialtyStat> m_Stats = new List<SpecialtyStat>();

        public int Count { get { return m_Stats.Count; } }
        public object this[int index] { get { return m_Stats[index]; } }

        public void Add(SpecialtyStat stat)
        {
            m_Stats.Add(stat);
        }
    }
}

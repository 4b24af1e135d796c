// Stand-in for the TALDANEX application server and its agent (TALDANEX.Server.Agent). It answers from the data file
// that the Connection names (SpecialtyStatServer.xml here): the specialty stats of each system and its wells.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using TALDANEX.Entities.FeatureEntity;
using TALDANEX.Entities.GeoIssueEntity;
using TALDANEX.Entities.Geometries;

namespace TALDANEX.Server.Agent
{
    public class Connection
    {
        public Connection(string serverDataFile)
        {
            ServerDataFile = serverDataFile;
        }

        // The setting that points the agent at its server.
        public string ServerDataFile { get; private set; }
        public string SystemID { get; set; }
    }

    public class ServerCallAgent
    {
        private readonly Connection m_Connection;

        public ServerCallAgent(Connection connection)
        {
            m_Connection = connection;
        }

        private IEnumerable<XElement> SystemElements(string systemId, string name)
        {
            return XDocument.Load(m_Connection.ServerDataFile).Root.Elements("system")
                .Where(system => (string)system.Attribute("id") == systemId).Elements(name);
        }

        public SpecialtyStats GetSpecialtyStatByFeatureClass(Feature feature, string systemId)
        {
            SpecialtyStats stats = new SpecialtyStats();
            foreach (XElement stat in SystemElements(systemId, "stat").Where(stat => (string)stat.Attribute("class") == feature.MetaClassName))
            {
                stats.Add(new Entities.GeoIssueEntity.SpecialtyStat { StatName = (string)stat.Attribute("name"), Fields = ((string)stat.Attribute("fields")).Split(',') });
            }
            return stats;
        }

        // The wells inside the feature: result[0] = { titles object[1, n], cells object[n, rows] } with the row number,
        // the well's name, the stat's fields and the remark as columns; result[1] = { null, object[1, 1] summary }.
        public object[] SpecialtyStat(Feature feature, Entities.GeoIssueEntity.SpecialtyStat stat, string coordSystemData, string systemId)
        {
            SimpleGeometry area = feature.Geometry as SimpleGeometry;
            List<XElement> wells = SystemElements(systemId, "well")
                .Where(well => area != null && area.Contains(new PointF((float)well.Attribute("x"), (float)well.Attribute("y")))).ToList();
            if (wells.Count == 0) return null;

            int columns = stat.Fields.Length + 3;
            object[,] titles = new object[1, columns];
            object[,] cells = new object[columns, wells.Count];
            titles[0, 0] = "序号";
            titles[0, 1] = "井名";
            titles[0, columns - 1] = "备注";
            for (int i = 0; i < stat.Fields.Length; i++) titles[0, i + 2] = stat.Fields[i];
            for (int row = 0; row < wells.Count; row++)
            {
                cells[0, row] = row + 1;
                cells[1, row] = (string)wells[row].Attribute("name");
                for (int i = 0; i < stat.Fields.Length; i++) cells[i + 2, row] = (string)wells[row].Attribute(stat.Fields[i]) ?? "";
                cells[columns - 1, row] = (string)wells[row].Attribute("remark");
            }
            string summary = stat.StatName + "：共 " + wells.Count + " 口井";
            return new object[] { new object[] { titles, cells }, new object[] { null, new object[,] { { summary } } } };
        }
    }
}

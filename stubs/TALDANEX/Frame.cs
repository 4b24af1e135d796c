// Stand-in for the TALDANEX platform (TALDANEX.Frame): the application object that the host hands to each plug-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TALDANEX.Entities.Geometries;
using TALDANEX.Map;
using TALDANEX.Map.Elements;
using TALDANEX.Server.Agent;

namespace TALDANEX.Frame
{
    public interface IPlugin
    {
        bool IsLoaded { get; }
        void Load(Application TALDANEXApplication);
        string Name { get; }
        void UnLoad();
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public abstract class AssemblyPluginLoadAttribute : Attribute
    {
        public abstract IPlugin[] GetPlugins();
    }

    public class AppExtension
    {
        private readonly Dictionary<Tuple<Type, Type>, object> m_Extensions = new Dictionary<Tuple<Type, Type>, object>();

        public object GetStaticExtension(Type ownerType, Type extensionType)
        {
            object extension;
            m_Extensions.TryGetValue(Tuple.Create(ownerType, extensionType), out extension);
            return extension;
        }

        public void BindStaticExtension(Type ownerType, Type extensionType, object extension)
        {
            m_Extensions[Tuple.Create(ownerType, extensionType)] = extension;
        }
    }

    public class Application
    {
        public Application(Connection connection)
        {
            Connection = connection;
            AppExtension = new AppExtension();
            Map = new GeoMap(this);
        }

        public Connection Connection { get; private set; }
        public AppExtension AppExtension { get; private set; }
        public GeoMap Map { get; private set; }

        // Map file: <map system="..."><element id="" class="" name="" points="x,y x,y ..."/></map>, in map units (pixels).
        public void OpenMap(string path)
        {
            XElement map = XDocument.Load(path).Root;
            Connection.SystemID = (string)map.Attribute("system");
            foreach (XElement element in map.Elements("element"))
            {
                double[][] points = ((string)element.Attribute("points")).Split(' ')
                    .Select(p => p.Split(',').Select(double.Parse).ToArray()).ToArray();
                double[,] vectors = new double[points.Length, 3];
                for (int i = 0; i < points.Length; i++)
                {
                    vectors[i, 0] = i == 0 ? points[0][0] : points[i][0] - points[0][0];
                    vectors[i, 1] = i == 0 ? points[0][1] : points[i][1] - points[0][1];
                }
                GeometryElement geometryElement = new GeometryElement();
                geometryElement.ObjectID = (int)element.Attribute("id");
                geometryElement.MetaClassName = (string)element.Attribute("class");
                geometryElement.Geometry = new PolygonGeometry { Vectors = vectors, Relatived = true };
                geometryElement.CustomProperties.PropertyData["SystemID"] = Connection.SystemID;
                geometryElement.CustomProperties.PropertyData["Name"] = (string)element.Attribute("name");
                Map.Elements.Add(geometryElement);
            }
        }
    }
}

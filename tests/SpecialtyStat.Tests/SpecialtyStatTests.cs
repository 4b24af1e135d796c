using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALDANEX.Entities.FeatureEntity;
using TALDANEX.Entities.Geometries;
using TALDANEX.Frame;
using TALDANEX.Map.Elements;
using TALDANEX.Plugin.SpecialtyStat;
using TALDANEX.Server.Agent;
using TALDANEX.Types;
using Xunit;

public class SpecialtyStatTests : IDisposable
{
    private readonly TALDANEX.Frame.Application m_Application;
    private readonly ContextMenuContainer m_FeatureContainer = new ContextMenuContainer();

    // Opens example/map.xml against the stand-in server and loads the plug-in as TALDANEX does, through its assembly attribute.
    public SpecialtyStatTests()
    {
        string directory = AppDomain.CurrentDomain.BaseDirectory;
        m_Application = new TALDANEX.Frame.Application(new Connection(Path.Combine(directory, "SpecialtyStatServer.xml")));
        m_Application.OpenMap(Path.Combine(directory, "map.xml"));
        // Bound before the plug-in loads, so the plug-in finds a container already registered for
        // Feature. The first test asserts that the plug-in adds its provider to this same object
        // rather than binding a new one.
        m_Application.AppExtension.BindStaticExtension(typeof(Feature), typeof(IContextMenuContainer), m_FeatureContainer);
        // Goes through every AssemblyPluginLoadAttribute on the plug-in's assembly, as
        // Program.Main does, so the tests cover the host's own loading path.
        foreach (AssemblyPluginLoadAttribute loader in typeof(SpecialtyStatPlugin).Assembly.GetCustomAttributes(typeof(AssemblyPluginLoadAttribute), false))
        {
            foreach (IPlugin plugin in loader.GetPlugins()) plugin.Load(m_Application);
        }
    }

    public void Dispose()
    {
        // ToArray takes a copy first, because closing a form removes it from OpenForms while the
        // collection is being enumerated.
        foreach (SpecialtyStatUI window in System.Windows.Forms.Application.OpenForms.OfType<SpecialtyStatUI>().ToArray()) window.Close();
    }

    private GeometryElement Element(string name)
    {
        // Single throws when no element, or more than one element, has this name, so a renamed or
        // duplicated map entry fails the test here.
        return m_Application.Map.Elements.Single(element => (string)element.CustomProperties.PropertyData["Name"] == name);
    }

    private IContextMenuContainer Container(Type ownerType)
    {
        // A direct cast: null passes through unchanged when nothing is bound for the owner type,
        // and any other bound object throws.
        return (IContextMenuContainer)m_Application.AppExtension.GetStaticExtension(ownerType, typeof(IContextMenuContainer));
    }

    private static Feature ToFeature(GeometryElement element)
    {
        Feature feature = new Feature { MetaClassName = element.MetaClassName, Geometry = element.Geometry };
        // Shares the element's own property dictionary, so the feature carries its SystemID and
        // Name; ObjectID is not copied.
        feature.CustomProperties.PropertyData = element.CustomProperties.PropertyData;
        return feature;
    }

    private static string[] WellNames(SpecialtyStatUI window)
    {
        ListView list = (ListView)window.Controls["lstStatData"];
        // Column 1 holds the well's name, after the row number in column 0.
        return list.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray();
    }

    private static string[] ColumnTitles(SpecialtyStatUI window)
    {
        return ((ListView)window.Controls["lstStatData"]).Columns.Cast<ColumnHeader>().Select(column => column.Text).ToArray();
    }

    private SpecialtyStatUI OpenStat(string elementName)
    {
        // The element goes into the map selection before its first menu item, the first stat, is
        // clicked. Single then requires exactly one stat window to be open.
        m_Application.Map.SelectedObjects.Add(Element(elementName));
        Container(typeof(GeometryElement)).GetMenus(Element(elementName))[0].PerformClick();
        return System.Windows.Forms.Application.OpenForms.OfType<SpecialtyStatUI>().Single();
    }

    [Fact]
    public void LoadingBindsProvidersAndReusesAnExistingContainer()
    {
        Assert.Same(m_FeatureContainer, Container(typeof(Feature)));
        Assert.NotNull(m_FeatureContainer.GetMenus(ToFeature(Element("东一区"))));
        Assert.NotNull(Container(typeof(GeometryElement)).GetMenus(Element("东一区")));
    }

    [Fact]
    public void MenusListTheStatsOfTheClassOnly()
    {
        string[] expected = { "钻井统计", "产量统计" };
        Assert.Equal(expected, Container(typeof(GeometryElement)).GetMenus(Element("东一区")).Select(menu => menu.Text));
        Assert.Equal(expected, Container(typeof(Feature)).GetMenus(ToFeature(Element("东一区"))).Select(menu => menu.Text));
        // 北湖's class has no stats here, so no provider returns menus, and the container turns the
        // empty list into null.
        Assert.Null(Container(typeof(GeometryElement)).GetMenus(Element("北湖")));
        // Each container answers only its own owner type: a Feature asked of the GeometryElement
        // container, or an element asked of the Feature container, gets null.
        Assert.Null(Container(typeof(GeometryElement)).GetMenus(ToFeature(Element("东一区"))));
        Assert.Null(Container(typeof(Feature)).GetMenus(Element("东一区")));
    }

    [Fact]
    public void ClickingAStatShowsTheWellsInsideTheElement()
    {
        SpecialtyStatUI window = OpenStat("东一区");

        Assert.Equal(new[] { "GD1-1", "GD1-2", "GD1-3" }, WellNames(window));
        // The five titles leave out the remark; textBox1 carries a remark instead.
        Assert.Equal(new[] { "序号", "井名", "井别", "井深", "完钻日期" }, ColumnTitles(window));
        Assert.EndsWith("沙二段主力油层，自喷投产。", window.Controls["textBox1"].Text);
        Assert.Equal("钻井统计：共 3 口井", window.Controls["textBox2"].Text);

        // Running another stat while the window is open shows the new result.
        Container(typeof(GeometryElement)).GetMenus(Element("东一区"))[1].PerformClick();
        // Still a single window: the second stat's result replaces the first in the window that is
        // already open.
        Assert.Equal("产量统计：共 3 口井", System.Windows.Forms.Application.OpenForms.OfType<SpecialtyStatUI>().Single().Controls["textBox2"].Text);
    }

    [Fact]
    public void SelectingARowShowsThatWellsRemark()
    {
        SpecialtyStatUI window = OpenStat("东一区");

        ((ListView)window.Controls["lstStatData"]).Items[2].Selected = true;

        Assert.EndsWith("转注井，日注水量85方。", window.Controls["textBox1"].Text);
    }

    [Fact]
    public void SelectionClickRefillsTheOpenWindow()
    {
        SpecialtyStatUI window = OpenStat("东一区");

        m_Application.Map.SelectedObjects.Clear();
        m_Application.Map.SelectedObjects.Add(Element("东二区"));
        // A bare Feature in the selection adds no rows; only the 东二区 element contributes.
        m_Application.Map.SelectedObjects.Add(new Feature());
        m_Application.Map.SelectedObjects.OnMouseClick();

        // The class's last stat, once, for each geometry element selected.
        Assert.Equal(new[] { "GD2-1", "GD2-2" }, WellNames(window));
        Assert.Equal(new[] { "序号", "井名", "日产油", "日产水", "含水率" }, ColumnTitles(window));
        Assert.Equal("产量统计：共 2 口井", window.Controls["textBox2"].Text);

        m_Application.Map.SelectedObjects.Clear();
        m_Application.Map.SelectedObjects.OnMouseClick();
        // With nothing selected, the click empties the list instead of leaving the old rows.
        Assert.Empty(WellNames(window));
    }

    [Fact]
    public void AreaOfAPolygonAndOfAComplexArea()
    {
        // Relatived rows after the first are offsets from it, so the corners are
        // (0,0),(10,0),(10,10),(0,10). The last row closes the ring at the start, and the area is
        // 10 by 10 = 100.
        PolygonGeometry square = new PolygonGeometry { Vectors = new double[,] { { 0, 0, 0 }, { 10, 0, 0 }, { 10, 10, 0 }, { 0, 10, 0 }, { 0, 0, 0 } }, Relatived = true };
        // Offsets from (20,0) give the corners (20,0),(50,0),(50,20),(20,20), an area of 30 by 20
        // = 600. Added to the square's 100, the complex area is 700.
        PolygonGeometry rectangle = new PolygonGeometry { Vectors = new double[,] { { 20, 0, 0 }, { 30, 0, 0 }, { 30, 20, 0 }, { 0, 20, 0 }, { 0, 0, 0 } }, Relatived = true };
        // Relatived is left false, so every row is an absolute point. The ring has no closing row
        // and still gives 100.
        PolygonGeometry absoluteSquare = new PolygonGeometry { Vectors = new double[,] { { 10, 10, 0 }, { 20, 10, 0 }, { 20, 20, 0 }, { 10, 20, 0 } } };

        GeometryToAreaVistor polygonVisitor = new GeometryToAreaVistor();
        polygonVisitor.VisitGeometry(square);
        GeometryToAreaVistor complexVisitor = new GeometryToAreaVistor();
        complexVisitor.VisitGeometry(new ComplexAreaGeometry(square, rectangle));
        GeometryToAreaVistor absoluteVisitor = new GeometryToAreaVistor();
        absoluteVisitor.VisitGeometry(absoluteSquare);

        // The third argument compares to six decimal places.
        Assert.Equal(100, polygonVisitor.Area, 6);
        Assert.Equal(700, complexVisitor.Area, 6);
        Assert.Equal(100, absoluteVisitor.Area, 6);
    }
}

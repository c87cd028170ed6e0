using System.Net;
using System.Text.RegularExpressions;

namespace BackEnd.Tests;

/// <summary>
/// An organisation tree made by SQL: top departments of the org given as Param in the report year (layer 1), their departments
/// by year (layer 2, recursive) and the people in each department (layer 3, with a state).
/// </summary>
public class OrgTree
{
    public static readonly int Year = DateTime.Now.Year;
    public readonly string Code = Db.NewCode();

    public OrgTree()
    {
        Db.Sql($"""
            DROP TABLE IF EXISTS tv_dept, tv_person;
            CREATE TABLE tv_dept(dept_id int, parent_id int, dept_name varchar(50), org_name varchar(50), year int);
            CREATE TABLE tv_person(person_id int, dept_id int, person_name varchar(50), status varchar(10), kind varchar(10));
            INSERT INTO tv_dept VALUES (1,NULL,'总部','集团',{Year}),(2,1,'研发部','集团',{Year}),(3,2,'测试组','集团',{Year}),
                (4,1,'旧部门','集团',{Year - 1}),(5,NULL,'分公司','其他',{Year}),(6,NULL,'"星光"分部','O''Neil',{Year}),(7,6,'一部','O''Neil',{Year});
            INSERT INTO tv_person VALUES (10,1,'张三','1','staff'),(11,2,'李四','2','staff'),(12,3,'王五','','staff');
            """);
        string id = Db.NewTree(Code, "[org]组织树", "org.aspx?org=[org]", 1);
        Db.Sql($"""
            INSERT INTO SF_TreeLayer(STI_ID,STL_LayerIndex,STL_LayerName,STL_Select,STL_KeyField,STL_NodeName,STL_Recursive,STL_NodeType,STL_URL,STL_State) VALUES
            ({id},1,'顶层','SELECT dept_id, dept_name, 1 AS type FROM tv_dept WHERE parent_id IS NULL AND org_name=''[org]'' AND year=[ReportYear]','dept_id','dept_name',0,'','dept.aspx?id=[TreeID]&org=[org]&name=[dept_name]',NULL),
            ({id},2,'部门','SELECT dept_id, dept_name, 1 AS type FROM tv_dept WHERE parent_id=[TreeID] AND year=[ReportYear] AND org_name=''[org]''','dept_id','dept_name',1,'','dept.aspx?id=[TreeID]',NULL),
            ({id},3,'人员','SELECT person_id, person_name, 0 AS type, status, kind FROM tv_person WHERE dept_id=[TreeID]','person_id','person_name',0,'kind','person.aspx?id=[TreeID]','status|on=1,off=2')
            """);
    }

    public string Url(string reportYear, string org = "集团") => $"TreeView.aspx?STI_Code={Code}&Param=org|{org}&ReportYear={reportYear}";
}

public class TreeViewTests(OrgTree tree) : IClassFixture<OrgTree>
{
    private static string Dept(int id, string name, string layer, string url) =>
        $"{{id:0,name:\"{name}\",fid:\"{id}\",layer:\"{layer}\",url:\"{url}\",state:\"\",type:\"parent\",nodetype:\"\"}}";

    private static string Person(int id, string name, string state) =>
        $"{{id:0,name:\"{name}\",fid:\"{id}\",layer:\"3\",url:\"person.aspx?id={id}\",state:\"{state}\",type:\"child\",nodetype:\"staff\"}}";

    [Fact]
    public async Task WithoutATreeCodeThePageAnswersOnlyTheAlert()
    {
        Assert.Equal("<script defer> alert('参数错误，要求树编号作为参数');</script>", await new Browser().Get("TreeView.aspx"));
    }

    [Fact]
    public async Task TheTreeShowsItsRootAndExpandsLayerByLayer()
    {
        var browser = new Browser();

        string page = await browser.Get(tree.Url("[Year]"));
        Assert.Contains("<td style=\"vertical-align:bottom;line-heignt=24px\">集团组织树</td>", page);
        Assert.Contains(" var rootUrl = 'org.aspx?org=集团';", page);
        Assert.Contains(" var showbox = 1;", page);
        Assert.Contains($"<option selected=\"selected\" value=\"{OrgTree.Year}\">", page);

        Assert.Equal($"[{Dept(1, "总部", "1", "dept.aspx?id=1&org=集团&name=总部")}]", await browser.Get("Tree.aspx?id=-1"));
        // Into the recursive layer: its departments under 总部, then the next layer's people in 总部.
        Assert.Equal($"[{Dept(2, "研发部", "2", "dept.aspx?id=2")},{Person(10, "张三", "on")}]", await browser.Get("Tree.aspx?id=1&layer=1"));
        Assert.Equal($"[{Dept(3, "测试组", "2", "dept.aspx?id=3")},{Person(11, "李四", "off")}]", await browser.Get("Tree.aspx?id=2&layer=2"));
        Assert.Equal($"[{Person(12, "王五", "no")}]", await browser.Get("Tree.aspx?id=3&layer=2"));
    }

    [Fact]
    public async Task QuotesInParamValuesAndNodeNamesReachTheScriptAndNodesAsText()
    {
        var browser = new Browser();
        string page = await browser.Get(tree.Url("[Year]", "O'Neil"));
        string JsString(string name) => Regex.Unescape(Regex.Match(page, $@" var {name} ?= ?'((?:[^'\\]|\\.)*)';").Groups[1].Value);
        Assert.Contains(">O'Neil组织树</td>", WebUtility.HtmlDecode(JsString("name")));
        Assert.Equal("org.aspx?org=O'Neil", JsString("rootUrl"));

        Assert.Equal($"[{Dept(6, "\\\"星光\\\"分部", "1", "dept.aspx?id=6&org=O\\u0027Neil&name=\\\"星光\\\"分部")}]", await browser.Get("Tree.aspx?id=-1"));
        Assert.Equal($"[{Dept(7, "一部", "2", "dept.aspx?id=7")}]", await browser.Get("Tree.aspx?id=6&layer=1"));
    }

    [Fact]
    public async Task TheReportYearChoosesTheDepartmentsAndAnotherYearRedirects()
    {
        var browser = new Browser();
        await browser.Get(tree.Url((OrgTree.Year - 1).ToString()));
        await browser.Get("Tree.aspx?id=-1");
        Assert.Equal($"[{Dept(4, "旧部门", "2", "dept.aspx?id=4")},{Person(10, "张三", "on")}]", await browser.Get("Tree.aspx?id=1&layer=1"));

        browser = new Browser();
        string page = await browser.Get(tree.Url("[Year]"));
        await browser.PostBack(tree.Url("[Year]"), page, null, ("__EVENTTARGET", "DropYear"), ("DropYear", "2020"));
        Assert.Equal(System.Net.HttpStatusCode.Found, browser.Response.StatusCode);
        Assert.EndsWith(tree.Url("2020"), Uri.UnescapeDataString(browser.Response.Headers.Location.OriginalString));
    }

    [Fact]
    public async Task ATreeWithoutAUrlShowsTheBlankPageAndNoYearList()
    {
        string code = Db.NewCode();
        Db.NewTree(code);
        string page = await new Browser().Get("TreeView.aspx?STI_Code=" + code);
        Assert.Contains(" var rootUrl = 'RightBlank.aspx';", page);
        Assert.DoesNotContain("DropYear", page);
    }
}

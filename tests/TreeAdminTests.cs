/*
 * Drive the tree administration pages through a Browser session on the running site and check what
 * they store by querying the database with Db.Sql. Each test makes its own tree codes with
 * Db.NewCode, so rows left by other tests or earlier runs do not affect counts or duplicate
 * checks. Fixture rows that no page can create, such as layers, are inserted directly before the
 * page is fetched.
 */
namespace BackEnd.Tests;

public class TreeAdminTests
{
    /// <summary>
    /// The script the add and edit pages answer with after a successful save.
    /// </summary>
    private const string Saved = "window.returnValue='True';window.close();";

    [Fact]
    public async Task AddingATreeSavesItAndRefusesACodeTwice()
    {
        string code = Db.NewCode();
        var browser = new Browser();

        // The page is fetched first so the post-back carries that page's own hidden and current
        // fields.
        string answer = await browser.PostBack("Tree_Add_Tree.aspx", await browser.Get("Tree_Add_Tree.aspx"), "btnSave",
            ("txtCode", code), ("txtTitle", "新树"), ("txtUrl", "a.aspx"), ("chkShowBox", "1"));
        Assert.Contains(Saved, answer);
        // The columns are joined with '|' so one comparison covers title, URL and checkbox flag.
        Assert.Equal("新树|a.aspx|1", Db.Sql($"SELECT STI_Title||'|'||STI_Url||'|'||STI_IsCheckbox FROM SF_TreeInfo WHERE STI_Code='{code}'"));

        // Same code again, with every other field left as the fresh page renders it.
        answer = await browser.PostBack("Tree_Add_Tree.aspx", await browser.Get("Tree_Add_Tree.aspx"), "btnSave", ("txtCode", code));
        Assert.Contains("树编号有重复", answer);
        Assert.DoesNotContain(Saved, answer);
        // A count of 1 shows the refused save wrote no second row.
        Assert.Equal("1", Db.Sql($"SELECT COUNT(*) FROM SF_TreeInfo WHERE STI_Code='{code}'"));
    }

    [Fact]
    public async Task TheModifyPageShowsATreeWithItsLayersAndSavesAChange()
    {
        string code = Db.NewCode();
        string id = Db.NewTree(code, "旧标题", "old.aspx", 1);
        Db.Sql($"INSERT INTO SF_TreeLayer(STI_ID,STL_LayerIndex,STL_LayerName,STL_KeyField,STL_NodeName,STL_Recursive) VALUES({id},1,'部门层','dept_id','dept_name',0)");
        var browser = new Browser();
        string path = "Tree_Mod_TreeInfo.aspx?ID=" + id;

        string page = await browser.Get(path);
        var fields = Browser.FormFields(page);
        // Fetching with ID fills the form from the stored tree, including the flag inserted as 1.
        Assert.Equal((code, "旧标题", "old.aspx", "1"), (fields["txtCode"], fields["txtTitle"], fields["txtUrl"], fields["chkShowBox"]));
        Assert.Matches("id=\"treeLayer\"", page);
        // The layer row lists index, name, key field, node name and recursive flag in that order.
        Assert.Matches("<td>1</td><td>部门层</td><td>dept_id</td><td>dept_name</td><td>0</td>", page);

        // Only title and flag change; code and URL go back as shown, which the next query
        // confirms.
        string answer = await browser.PostBack(path, page, "btnSave", ("txtTitle", "新标题"), ("chkShowBox", "0"));
        Assert.Contains("保存成功", answer);
        Assert.Equal($"{code}|新标题|old.aspx|0", Db.Sql($"SELECT STI_Code||'|'||STI_Title||'|'||STI_Url||'|'||STI_IsCheckbox FROM SF_TreeInfo WHERE STI_ID={id}"));
    }

    [Fact]
    public async Task TheModifyPageRefusesAnotherTreesCodeAndHidesLayersWhenThereAreNone()
    {
        string other = Db.NewCode();
        // This tree holds the code that the tested tree then tries to take.
        Db.NewTree(other);
        string code = Db.NewCode();
        string id = Db.NewTree(code);
        var browser = new Browser();
        string path = "Tree_Mod_TreeInfo.aspx?ID=" + id;

        string page = await browser.Get(path);
        // With no layer rows the page omits the layer table altogether.
        Assert.DoesNotContain("treeLayer", page);

        string answer = await browser.PostBack(path, page, "btnSave", ("txtCode", other));
        Assert.Contains("树编号有重复", answer);
        Assert.Equal(code, Db.Sql($"SELECT STI_Code FROM SF_TreeInfo WHERE STI_ID={id}"));
    }

    [Fact]
    public async Task ANewLayerTakesTheNextIndexAndIsSaved()
    {
        string id = Db.NewTree(Db.NewCode());
        var browser = new Browser();
        string path = "Tree_Add_TreeLayer.aspx?TreeID=" + id;

        // The first GET on an empty tree proposes index 1, and after that save the next GET
        // proposes 2.
        for (int index = 1; index <= 2; index++)
        {
            string page = await browser.Get(path);
            Assert.Equal(index.ToString(), Browser.FormFields(page)["txtLayerIndex"]);
            string answer = await browser.PostBack(path, page, "btnSave", ("txtLayerName", "层" + index), ("txtSQL", "SELECT 1 AS id"),
                ("txtKeyField", "id"), ("txtNodeName", "name"), ("chkRecursive", "1"), ("txtUrl", "x.aspx?id=[TreeID]"));
            Assert.Contains(Saved, answer);
        }
        // string_agg orders rows by index; the [TreeID] placeholder is expected stored as typed.
        Assert.Equal("1:层1:SELECT 1 AS id:1:x.aspx?id=[TreeID],2:层2:SELECT 1 AS id:1:x.aspx?id=[TreeID]",
            Db.Sql($"SELECT string_agg(STL_LayerIndex||':'||STL_LayerName||':'||STL_Select||':'||STL_Recursive||':'||STL_URL, ',' ORDER BY STL_LayerIndex) FROM SF_TreeLayer WHERE STI_ID={id}"));
    }

    [Fact]
    public async Task EditingALayerShowsItsFieldsAndSavesAChange()
    {
        string id = Db.NewTree(Db.NewCode());
        string layer = Db.Sql($"INSERT INTO SF_TreeLayer(STI_ID,STL_LayerIndex,STL_LayerName,STL_Select,STL_KeyField,STL_NodeName,STL_Recursive,STL_NodeType,STL_URL) VALUES({id},3,'人员','SELECT 1','pid','pname',1,'kind','p.aspx') RETURNING STL_ID");
        var browser = new Browser();
        string path = "Tree_Add_TreeLayer.aspx?LayerID=" + layer;

        string page = await browser.Get(path);
        var fields = Browser.FormFields(page);
        Assert.Equal("3|人员|SELECT 1|pid|pname|1|kind|p.aspx", string.Join("|", new[] { "txtLayerIndex", "txtLayerName", "txtSQL", "txtKeyField", "txtNodeName", "chkRecursive", "txtNodeType", "txtUrl" }.Select(f => fields[f])));
        // Opening an existing layer shows the delete image.
        Assert.Matches("<img id=\"imgDel\"", page);

        string answer = await browser.PostBack(path, page, "btnSave", ("txtLayerName", "员工"), ("chkRecursive", "0"));
        Assert.Contains(Saved, answer);
        // The index stays 3 because only name and flag were changed.
        Assert.Equal("3|员工|0", Db.Sql($"SELECT STL_LayerIndex||'|'||STL_LayerName||'|'||STL_Recursive FROM SF_TreeLayer WHERE STL_ID={layer}"));
    }

    [Fact]
    public async Task DeleteRemovesATreeOrALayerAndAnswersErrorWithNeither()
    {
        string id = Db.NewTree(Db.NewCode());
        string layer = Db.Sql($"INSERT INTO SF_TreeLayer(STI_ID,STL_LayerIndex) VALUES({id},1) RETURNING STL_ID");
        var browser = new Browser();

        Assert.Equal("Y", await browser.Get("Tree_DeleteTree.aspx?LayerID=" + layer));
        Assert.Equal("0", Db.Sql($"SELECT COUNT(*) FROM SF_TreeLayer WHERE STL_ID={layer}"));
        // The layer is removed first, so the tree goes with no layer rows left.
        Assert.Equal("Y", await browser.Get("Tree_DeleteTree.aspx?TreeID=" + id));
        Assert.Equal("0", Db.Sql($"SELECT COUNT(*) FROM SF_TreeInfo WHERE STI_ID={id}"));
        // Without TreeID or LayerID the page answers Error.
        Assert.Equal("Error", await browser.Get("Tree_DeleteTree.aspx"));
    }

    [Theory]
    [InlineData("btnSure", "true")]
    [InlineData("btnCancel", "false")]
    public async Task TheConfirmButtonsAnswerTheirReturnValue(string button, string value)
    {
        var browser = new Browser();
        // The button is clicked as an ImageButton through its .x and .y coordinates.
        string answer = await browser.PostBack("Tree_Confirm.aspx", await browser.Get("Tree_Confirm.aspx"), button);
        Assert.Contains($"window.returnValue='{value}';window.close();", answer);
    }
}

/*
 * Checks that a tree inserted straight into SF_TreeInfo shows in the list page as adjacent code
 * and title cells.
 */
namespace BackEnd.Tests;

public class TreeListTests
{
    [Fact]
    public async Task ATreeInTheTableShowsInTheListWithItsCodeAndTitle()
    {
        string code = Db.NewCode();
        Db.Sql($"INSERT INTO SF_TreeInfo(STI_Code,STI_Title,STI_Url,STI_IsCheckbox) VALUES('{code}','列表树','',0)");

        string html = await new Browser().Get("Tree_TreeInfoList.aspx");

        Assert.Matches($"<td>{code}</td><td>列表树</td>", html);
    }
}

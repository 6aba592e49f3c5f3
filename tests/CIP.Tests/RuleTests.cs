/*
 * Drives the admin rules page to build, list, edit and delete a field-building rule, then checks
 * its effect on the component edit page. The constructor runs before every test, emptying
 * BuildRules and reseeding two RULE- parts in ICs, so each test starts from the same data.
 * BuildRuleOnThePage assembles a three-block rule through a series of postbacks, and AutoBuild
 * runs that rule on a part and reads back the Description it produced.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace CIP.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Naming prefix of the controls in the admin content area; block controls on the same form
        /// are posted without it.
        /// </summary>
        private const string A = "ctl00$ctl00$ContentPlaceHolder1$AdminContent$";
        private readonly Browser admin = Browser.SignedIn("admin");

        public RuleTests()
        {
            TestDatabase.Execute("DELETE FROM BuildRules");
            TestDatabase.Execute("DELETE FROM ICs WHERE PART_NUMBER LIKE 'RULE-%'");
            // RULE-1 meets both the if block and the 555 case, while RULE-2 meets neither, which
            // gives the two expected outputs.
            TestDatabase.Execute("INSERT INTO ICs (PART_NUMBER, `Part Type`, `Value`) VALUES ('RULE-1', 'linear reg', '555'), ('RULE-2', 'digital', '741')");
        }

        /// <summary>Description = Value | "LIN" if Part Type contains "linear" | switch on Value: 555 -> TIMER, else OTHER.</summary>
        private void BuildRuleOnThePage()
        {
            Page form = admin.Click(admin.Get("AdminRules.aspx"), "cmdNew");
            form = admin.Click(form, "cmdAction_Add");
            // A block's inputs exist only after its type is posted back, so the adds and type
            // changes must come before the final post that fills them.
            form = admin.PostBack(form, "ddlBlock_1_Type", "ddlBlock_1_Type", "if");
            form = admin.Click(form, "cmdAction_Add");
            form = admin.PostBack(form, "ddlBlock_2_Type", "ddlBlock_2_Type", "switch");
            // Adds the switch's second case, which the update below fills as the default.
            form = admin.Click(form, "cmdAction_Block_2_Add");
            admin.Click(form, A + "cmdUpdate", A + "ddlRuleTable", "ICs", "ddlRuleField", "Description", A + "ddlBlockDelim", "|",
                "chkblock_0_FieldValue", "on", "txtBlock_0_Value", "Value",
                "ddlBlock_1_Source", "Part Type", "ddlBlock_1_Condition", "contains", "txtBlock_1_Compare", "linear", "txtBlock_1_Value", "LIN",
                "ddlBlock_2_Source", "Value", "ddlBlock_2_Case_0_Condition", "=", "txtBlock_2_Case_0_Compare", "555", "txtBlock_2_Case_0_Value", "TIMER",
                "ddlBlock_2_Case_1_Condition", "default", "txtBlock_2_Case_1_Value", "OTHER");
        }

        private string AutoBuild(string partNumber, params string[] fields)
        {
            Page edit = admin.Click(admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=" + partNumber), "ctl00$ContentPlaceHolder1$cmdEditPart");
            // Takes the first rule button rendered on the edit page.
            string button = Regex.Match(edit.Body, "name=\"(cmdProcessRule_\\d+)\"").Groups[1].Value;
            return admin.Click(edit, button, fields).FormValues()["pd_Description"];
        }

        [Fact]
        public void ARuleBuiltOnTheRulesPageFillsTheFieldOnComponentInfo()
        {
            BuildRuleOnThePage();
            Assert.Equal("ICs", TestDatabase.Scalar("SELECT RuleTable FROM BuildRules WHERE RuleField = 'Description'"));
            // Value 555 gives the first block. 'linear reg' contains 'linear', so the second is
            // LIN. 555 matches the case, so the third is TIMER. Joined by the delimiter, the
            // result is 555|LIN|TIMER.
            Assert.Equal("555|LIN|TIMER", AutoBuild("RULE-1"));
            Assert.Equal("741||OTHER", AutoBuild("RULE-2"));
            // Overriding Part Type in the post empties the middle block, so the rule reads the
            // submitted form values rather than the stored row.
            Assert.Equal("555||TIMER", AutoBuild("RULE-1", "pd_Part_Type", "digital"));
        }

        [Fact]
        public void ARuleIsSavedForTheFieldChosenInTheList()
        {
            Page form = admin.Click(admin.Get("AdminRules.aspx"), "cmdNew");
            Page chosen = admin.PostBack(form, "ddlRuleField", "ddlRuleField", "Schematic Part");
            Assert.Equal("Schematic Part", chosen.FormValues()["ddlRuleField"]);
            admin.Click(chosen, A + "cmdUpdate", A + "ddlRuleTable", "ICs", "chkblock_0_FieldValue", "on", "txtBlock_0_Value", "Value");
            Assert.Equal("Schematic Part", TestDatabase.Scalar("SELECT RuleField FROM BuildRules"));
        }

        [Fact]
        public void EditsListsAndDeletesARule()
        {
            BuildRuleOnThePage();
            string id = TestDatabase.Scalar("SELECT RuleID FROM BuildRules").ToString();
            Page list = admin.Get("AdminRules.aspx");
            Assert.Matches("<td>" + id + "</td>\\s*<td>ICs</td>\\s*<td>Description</td>", list.Body);

            Page edit = admin.Click(list, "cmdEdit_" + id);
            Assert.Equal("value", edit.FormValues()["ddlBlock_0_Type"]);
            admin.Click(edit, A + "cmdUpdate", A + "ddlBlockDelim", "~");
            Assert.Equal("~", TestDatabase.Scalar("SELECT BlockDelimiter FROM BuildRules WHERE RuleID = " + id));
            Assert.Contains("<case condition=\"=\" compare=\"555\" fieldvalue=\"False\">TIMER</case>", (string)TestDatabase.Scalar("SELECT `Rule` FROM BuildRules"));

            Page again = admin.Click(edit, "cmdEdit_" + id);
            // Re-editing from the edit page must render the field list once, not duplicate it.
            Assert.Single(Regex.Matches(again.Body, "name=\"ddlRuleField\""));

            admin.Click(list, "cmdDelete_" + id);
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM BuildRules")));
        }

        [Fact]
        public void UsersWithoutSetRulesAreSentToSearch()
        {
            // INSERT IGNORE lets this run even after another test has already added reader.
            TestDatabase.Execute("INSERT IGNORE INTO Users (UserName, PasswordHash, PasswordSalt) VALUES ('reader', '-', '-')");
            Assert.Contains("Search.aspx", Browser.SignedIn("reader").Get("AdminRules.aspx").Response.Location);
        }
    }
}

/*
 * Tests the rule file layer. ModuleRulesAccessor and GridRulesAccessor write rule objects to XML
 * and read them back, either from a path or from an open stream, and each round trip test checks
 * that both read paths give the same object graph. MakeReference, MakeRule and MakeRules build the
 * fixture graph that the asserts compare against, so a change to one builder shifts expected
 * values in several places. Other tests expect malformed or foreign files to be refused with
 * specific exception types. The last test pins down how ReferenceObject equality, hashing, cloning
 * and parameter lookup behave.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.GridRule;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.ModuleRule;
using Welbetor.IA.daltaRix.ChronusENG.DataModel.Rule;
using Xunit;

namespace DataModel.Tests
{
    public class RuleFileTests
    {
        /// <summary>
        /// Builds an Element reference with two parameters in a fixed order: element name first,
        /// parameter name second. Later tests rely on that order when they index
        /// RefObjectParameters[1] or reverse the list. Asserts also compare a fresh call against
        /// deserialized data, so they depend on value equality, not instance identity.
        /// </summary>
        private static ReferenceObject MakeReference(string tagName, string parameter)
        {
            var reference = new ReferenceObject { RefObjectType = ReferenceObjectType.Element };
            reference.RefObjectParameters.Add(new ReferenceObjectParameter { ValueType = ReferenceObjectParameterType.ElementName, Name = tagName, Value = tagName });
            reference.RefObjectParameters.Add(new ReferenceObjectParameter { ValueType = ReferenceObjectParameterType.ParameterName, Name = parameter, Value = parameter });
            return reference;
        }

        /// <summary>
        /// Builds one rule with a single action condition of priority 2. That condition holds one
        /// condition, that FIC100.MODE equals the string "AUT", and one action, an append of a get
        /// on FIC100.SV wrapped in one pair of parentheses. The round trip asserts check these
        /// exact values.
        /// </summary>
        private static ModuleRule MakeRule(long id, bool enabled)
        {
            var condition = new ConditionExpression { ExpressionOperator = ConditionOperatorType.And, FunctionType = ReferenceObjectFunctionType.Equals, RefObject = MakeReference("FIC100", "MODE") };
            condition.FunctionParameters.Add(new FunctionParameter { Value = "AUT", ValueType = RuleDataType.String });
            var action = new ActionExpression { ExpressionOperator = ActionOperatorType.Append, FunctionType = ReferenceObjectFunctionType.Get, RefObject = MakeReference("FIC100", "SV"), NumberOfLeftParentheses = 1, NumberOfRightParentheses = 1 };
            var actionCondition = new ActionCondition { Priority = 2 };
            actionCondition.ConditionExpressionList.Add(condition);
            actionCondition.ActionExpressionList.Add(action);
            var rule = new ModuleRule { ID = id, IsEnabled = enabled, FormatResultFunctionParameter = "F4.1" };
            rule.ActionConditionList.Add(actionCondition);
            return rule;
        }

        /// <summary>
        /// Builds three groups keyed 1, 2 and 3. Group 1 mixes an enabled and a disabled rule, and
        /// group 3 holds only a disabled rule, which is what lets the enabled-parameter listing
        /// leave key 3 out entirely.
        /// </summary>
        private static ModuleRules MakeRules()
        {
            var rules = new ModuleRules("MODULE1");
            rules.RuleSet[1] = new Dictionary<string, ModuleRule> { { "SV_4", MakeRule(10, true) }, { "PV_4", MakeRule(11, false) } };
            rules.RuleSet[2] = new Dictionary<string, ModuleRule> { { "MV_4", MakeRule(12, true) } };
            rules.RuleSet[3] = new Dictionary<string, ModuleRule> { { "HH_4", MakeRule(13, false) } };
            return rules;
        }

        [Fact]
        public void ModuleRulesRoundTripAndListEnabledParameters()
        {
            using (var folder = new TempFolder())
            {
                var accessor = new ModuleRulesAccessor();
                accessor.Save(folder.File("rules.xml"), MakeRules());

                ModuleRules fromPath = accessor.Read(folder.File("rules.xml"));
                using (FileStream stream = File.OpenRead(folder.File("rules.xml")))
                {
                    // The path overload and the stream overload are checked by the same loop, so
                    // any field the two read differently fails here.
                    foreach (ModuleRules read in new[] { fromPath, accessor.Read(stream) })
                    {
                        Assert.Equal("MODULE1", read.ModuleID);
                        // Keys are sorted before comparing because dictionary enumeration order is
                        // not guaranteed.
                        Assert.Equal(new[] { 1, 2, 3 }, read.RuleSet.Keys.OrderBy(k => k));
                        ModuleRule rule = read.RuleSet[1]["SV_4"];
                        Assert.Equal(10, rule.ID);
                        Assert.Equal("F4.1", rule.FormatResultFunctionParameter);
                        ActionCondition actionCondition = Assert.Single(rule.ActionConditionList);
                        // Priority, like NumberOfLeftParentheses below, is compared against an
                        // unsigned literal.
                        Assert.Equal(2u, actionCondition.Priority);
                        ConditionExpression condition = Assert.Single(actionCondition.ConditionExpressionList);
                        Assert.Equal(ConditionOperatorType.And, condition.ExpressionOperator);
                        Assert.Equal("AUT", Assert.Single(condition.FunctionParameters).Value);
                        Assert.Equal(MakeReference("FIC100", "MODE"), condition.RefObject);
                        ActionExpression action = Assert.Single(actionCondition.ActionExpressionList);
                        Assert.Equal(ActionOperatorType.Append, action.ExpressionOperator);
                        Assert.Equal(1u, action.NumberOfLeftParentheses);
                        Assert.Equal(MakeReference("FIC100", "SV"), action.RefObject);
                    }
                }

                using (FileStream stream = File.OpenRead(folder.File("rules.xml")))
                {
                    // Traced against MakeRules: group 1 yields only SV_4 because PV_4 is disabled,
                    // and group 2 yields MV_4. Group 3, whose only rule HH_4 is disabled, is
                    // expected to be absent, not present with an empty list.
                    IDictionary<int, List<string>> enabled = accessor.GetRuleEnabledParameter(stream);
                    Assert.Equal(new[] { 1, 2 }, enabled.Keys.OrderBy(k => k));
                    Assert.Equal(new[] { "SV_4" }, enabled[1]);
                    Assert.Equal(new[] { "MV_4" }, enabled[2]);
                }

                // The ModuleRules constructor must reject an empty module ID, and the exception
                // must name the moduleID parameter.
                ArgumentException noModule = Assert.Throws<ArgumentException>(() => new ModuleRules(string.Empty));
                Assert.Equal("moduleID", noModule.ParamName);
            }
        }

        [Fact]
        public void InvalidRuleFilesAreRefused()
        {
            using (var folder = new TempFolder())
            {
                var accessor = new ModuleRulesAccessor();
                accessor.Save(folder.File("rules.xml"), MakeRules());
                // Reads a valid saved file as text, so each broken variant below differs from a
                // good file by exactly one edit.
                string xml = File.ReadAllText(folder.File("rules.xml"));

                // Inserts an element the schema does not know before every IsEnabled. The read
                // must fail with a RuleDeserializationException carrying at least one validation
                // event, not skip the extra element.
                File.WriteAllText(folder.File("unknown.xml"), xml.Replace("<IsEnabled>", "<Unknown>1</Unknown><IsEnabled>"));
                RuleDeserializationException unknown = Assert.Throws<RuleDeserializationException>(() => accessor.Read(folder.File("unknown.xml")));
                Assert.NotEmpty(unknown.ValidationEventArgs);

                // Cuts the whole ModuleID element out and reinserts it just before the closing
                // ModuleRules tag, leaving its content unchanged, so the expected failure shows
                // that element order is enforced. For example, if the element spans characters 40
                // to 70, a 30-character substring is removed and appended at the end.
                int start = xml.IndexOf("<ModuleID>", StringComparison.Ordinal);
                int end = xml.IndexOf("</ModuleID>", StringComparison.Ordinal) + "</ModuleID>".Length;
                string moduleIdElement = xml.Substring(start, end - start);
                File.WriteAllText(folder.File("misplaced.xml"), xml.Remove(start, end - start).Replace("</ModuleRules>", moduleIdElement + "</ModuleRules>"));
                Assert.NotEmpty(Assert.Throws<RuleDeserializationException>(() => accessor.Read(folder.File("misplaced.xml"))).ValidationEventArgs);

                // A saved grid rule file is well formed but has a different root type. Reading it
                // as module rules is expected to throw SerializationException, not a validation
                // failure.
                new GridRulesAccessor().Save(folder.File("grid.xml"), new GridRuleSet());
                Assert.Throws<SerializationException>(() => accessor.Read(folder.File("grid.xml")));
                // Assert.Throws checks the exact type, so an empty path must raise
                // ArgumentNullException itself.
                Assert.Throws<ArgumentNullException>(() => accessor.Read(string.Empty));
            }
        }

        [Fact]
        public void GridRulesRoundTrip()
        {
            using (var folder = new TempFolder())
            {
                var rules = new GridRuleSet { EditorType = GridEditorType.Alarm, ItemId = "ALM01" };
                // Creates two rules whose priority equals their ID (1 and 2). Only rule 2 is
                // marked ResultFormatChecked, so the asserts can tell the rules apart after
                // reading.
                for (int id = 1; id <= 2; id++)
                {
                    var rule = new GridRule { ID = id, Name = "Rule" + id, Priority = (uint)id, TargetColumn = "ALARM_PRIORITY", TargetColumnDataType = typeof(string), ResultFormatChecked = id == 2 };
                    rule.ActionCondition = new GridActionCondition { RuleType = GridRuleType.Check };
                    rule.ActionCondition.ConditionExpressionList.Add(new ConditionExpression { FunctionType = ReferenceObjectFunctionType.IsEmpty, RefObject = MakeReference("FIC100", "PV") });
                    rules.Rules.Add(rule);
                }

                var accessor = new GridRulesAccessor();
                accessor.Save(folder.File("grid.xml"), rules);
                GridRuleSet fromPath = accessor.Read(folder.File("grid.xml"));
                using (FileStream stream = File.OpenRead(folder.File("grid.xml")))
                {
                    foreach (GridRuleSet read in new[] { fromPath, accessor.Read(stream) })
                    {
                        Assert.Equal(GridEditorType.Alarm, read.EditorType);
                        Assert.Equal("ALM01", read.ItemId);
                        Assert.Equal(new[] { "Rule1", "Rule2" }, read.Rules.Select(r => r.Name));
                        // TargetColumnDataType holds a System.Type, so this checks that a type
                        // value survives the XML round trip.
                        Assert.Equal(typeof(string), read.Rules[0].TargetColumnDataType);
                        Assert.True(read.Rules[1].ResultFormatChecked);
                        Assert.Equal(GridRuleType.Check, read.Rules[1].ActionCondition.RuleType);
                        Assert.Equal(MakeReference("FIC100", "PV"), Assert.Single(read.Rules[1].ActionCondition.ConditionExpressionList).RefObject);
                    }
                }
            }
        }

        [Fact]
        public void ReferenceObjectsCompareCloneAndFindParameters()
        {
            ReferenceObject reference = MakeReference("FIC100", "SV");
            var clone = (ReferenceObject)reference.Clone();
            Assert.Equal(reference, clone);
            Assert.Equal(reference.GetHashCode(), clone.GetHashCode());
            // Changing ValueType leaves the hash code unchanged, which shows ValueType takes no
            // part in hashing.
            clone.ValueType = typeof(int);
            Assert.Equal(reference.GetHashCode(), clone.GetHashCode());
            // Renaming the first parameter keeps the two objects equal, so a parameter's Name is
            // ignored by equality. Its Value is not ignored, as the next step shows.
            clone.RefObjectParameters[0].Name = "OTHER";
            Assert.Equal(reference, clone);
            clone.RefObjectParameters[1].Value = "PV";
            Assert.NotEqual(reference, clone);
            // The clone has its own parameter objects: changing the clone's value leaves the
            // original at "SV".
            Assert.Equal("SV", reference.RefObjectParameters[1].Value);
            // The same parameters in reverse order compare unequal, so equality is
            // order-sensitive. A different RefObjectType also breaks equality, and a null
            // parameter list does not equal a default one.
            Assert.NotEqual(reference, new ReferenceObject { RefObjectType = ReferenceObjectType.Element, RefObjectParameters = reference.RefObjectParameters.Reverse().ToList() });
            Assert.False(reference.Equals(new ReferenceObject { RefObjectType = ReferenceObjectType.Module, RefObjectParameters = reference.RefObjectParameters }));
            Assert.False(new ReferenceObject { RefObjectParameters = null }.Equals(new ReferenceObject()));

            // The lookup returns the stored parameter instance of the requested type, and null
            // when no parameter has that type.
            Assert.Same(reference.RefObjectParameters[1], reference.FindReferenceObjectParameter(ReferenceObjectParameterType.ParameterName));
            Assert.Null(reference.FindReferenceObjectParameter(ReferenceObjectParameterType.IOAliasName));
            string tagName;
            // The tag name is the value of the ElementName parameter. A default reference has no
            // such parameter, so the lookup returns false.
            Assert.True(reference.TryFindTagOriginalName(out tagName));
            Assert.Equal("FIC100", tagName);
            Assert.False(new ReferenceObject().TryFindTagOriginalName(out tagName));

            // FunctionParameter.Clone copies both Value and ValueType, and changing the clone's
            // Value leaves the original unchanged.
            var parameter = new FunctionParameter { Value = "10", ValueType = RuleDataType.Integer };
            var parameterClone = (FunctionParameter)parameter.Clone();
            Assert.Equal(new object[] { "10", RuleDataType.Integer }, new object[] { parameterClone.Value, parameterClone.ValueType });
            parameterClone.Value = "11";
            Assert.Equal("10", parameter.Value);
        }
    }
}

/*
 * Tests the design-time support of the editor, the panel and the collection by hosting them on a
 * DesignSurface. The designer host creates the components, and the change service records every
 * whole-component change. Each smart-tag test checks the designer's single About verb and its
 * ordered smart-tag members, sets properties through the action list's property descriptors, and
 * then counts the recorded changes. The last two tests use the collection without a host: one
 * through a designer that has no change service, and one with properties set directly, where a new
 * source drops a member it lacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.ExpressionEditor.Design;
using Xunit;

namespace C1.Win.ExpressionEditor.Tests
{
    public class DesignTests : IDisposable
    {
        readonly DesignSurface _surface = new DesignSurface();
        readonly IDesignerHost _host;
        /// <summary>
        /// Components of change events whose Member is null, in arrival order; per-property
        /// notifications are not collected.
        /// </summary>
        readonly List<IComponent> _changed = new List<IComponent>();

        public DesignTests()
        {
            // Loading with Form as the root type gives the host a root component, so
            // CreateComponent can add components to it.
            _surface.BeginLoad(typeof(Form));
            _host = (IDesignerHost)_surface.GetService(typeof(IDesignerHost));
            var changes = (IComponentChangeService)_surface.GetService(typeof(IComponentChangeService));
            // Keeping only Member-null events means the tests below expect exactly one such event
            // per smart-tag property set.
            changes.ComponentChanged += (s, e) => { if (e.Member == null) _changed.Add((IComponent)e.Component); };
        }

        public void Dispose() => _surface.Dispose();

        static DataSet Data()
        {
            var ds = new DataSet();
            ds.Tables.Add("T").Columns.Add("Price", typeof(double));
            return ds;
        }

        // The designer's About verb and its smart-tag members, in order; a method item ends in "()".
        DesignerActionList SmartTag(IComponent c, params string[] members)
        {
            var designer = (ComponentDesigner)_host.GetDesigner(c);
            // Exactly one verb, titled "About " plus the component type name, for example "About
            // C1ExpressionEditor".
            Assert.Equal("About " + c.GetType().Name, Assert.Single(designer.Verbs.Cast<DesignerVerb>()).Text);
            DesignerActionList list = Assert.Single(designer.ActionLists.Cast<DesignerActionList>());
            // Items that are neither method nor property items map to null and are filtered out,
            // so only property and method names are compared, in the sorted order.
            Assert.Equal(members, list.GetSortedActionItems().Cast<DesignerActionItem>()
                .Select(i => i is DesignerActionMethodItem m ? m.MemberName + "()" : (i as DesignerActionPropertyItem)?.MemberName).Where(n => n != null));
            return list;
        }

        /// <summary>
        /// Setting through the TypeDescriptor property runs the action list's own setter, the same
        /// path the smart-tag panel uses.
        /// </summary>
        static void Set(DesignerActionList list, string name, object value) => TypeDescriptor.GetProperties(list)[name].SetValue(list, value);

        [Fact]
        public void EditorDesigner_SmartTagSetsPropertiesThroughChangeService()
        {
            var editor = (C1ExpressionEditor)_host.CreateComponent(typeof(C1ExpressionEditor));
            var list = SmartTag(editor, "DataSource", "DataMember", "UnderlineErrors", "SyntaxHighlighting", "ShowAboutBox()");
            DataSet ds = Data();
            Set(list, "DataSource", ds);
            Set(list, "DataMember", "T");
            Set(list, "UnderlineErrors", false);
            Set(list, "SyntaxHighlighting", false);
            Assert.Same(ds, editor.DataSource);
            Assert.Equal("T", editor.DataMember);
            Assert.False(editor.UnderlineErrors);
            Assert.False(editor.SyntaxHighlighting);
            // Four property sets on the editor give four recorded changes.
            Assert.Equal(4, _changed.Count(c => c == editor));

            // "Missing" is not a table of the DataSet: DataMember stays "T" and the total stays at
            // four, so the refused set neither changes the editor nor records a change.
            Set(list, "DataMember", "Missing");
            Assert.Equal("T", editor.DataMember);
            Assert.Equal(4, _changed.Count);
        }

        [Fact]
        public void PanelDesigner_SmartTagLinksEditor()
        {
            var panel = (C1ExpressionEditorPanel)_host.CreateComponent(typeof(C1ExpressionEditorPanel));
            var editor = (C1ExpressionEditor)_host.CreateComponent(typeof(C1ExpressionEditor));
            Set(SmartTag(panel, "ExpressionEditor", "ShowAboutBox()"), "ExpressionEditor", editor);
            Assert.Same(editor, panel.ExpressionEditor);
            // Linking records one change, on the panel only, not on the linked editor.
            Assert.Equal(new IComponent[] { panel }, _changed);
        }

        [Fact]
        public void CollectionDesigner_SmartTagHandsDataToEditors()
        {
            var collection = (ExpressionEditorCollection)_host.CreateComponent(typeof(ExpressionEditorCollection));
            collection.Editors.Add(new C1ExpressionEditor());
            var list = SmartTag(collection, "DataSource", "DataMember", "ShowAboutBox()");
            DataSet ds = Data();
            Set(list, "DataSource", ds);
            Set(list, "DataMember", "T");
            // This editor is added after the data was set; the All check below shows that it
            // receives the source and member too.
            collection.Editors.Add(new C1ExpressionEditor());
            Assert.Equal("T", collection.DataMember);
            // Two smart-tag sets give two changes on the collection.
            Assert.Equal(2, _changed.Count(c => c == collection));
            Assert.All(collection.Editors, e => { Assert.Same(ds, e.DataSource); Assert.Equal("T", e.DataMember); });
        }

        [Fact]
        public void SmartTag_WithoutChangeService_SetsNothing()
        {
            var collection = new ExpressionEditorCollection();
            var designer = new ExpressionEditorCollectionDesigner();
            // Initialized without a site or host, so the designer has no change service to go
            // through.
            designer.Initialize(collection);
            Set(designer.ActionLists[0], "DataSource", Data());
            Assert.Null(collection.DataSource);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Collection_DropsMemberNewSourceLacks(bool withEditor)
        {
            var c = new ExpressionEditorCollection();
            if (withEditor)
                c.Editors.Add(new C1ExpressionEditor());
            c.DataMember = "T";
            c.DataSource = Data();
            // The empty DataSet has no table "T", so the member is cleared. Editors added later
            // get the new source with a null member, and asking for "T" again throws.
            c.DataSource = new DataSet();
            Assert.Null(c.DataMember);
            c.Editors.Add(new C1ExpressionEditor());
            Assert.All(c.Editors, e => { Assert.Same(c.DataSource, e.DataSource); Assert.Null(e.DataMember); });
            Assert.Throws<ArgumentException>(() => c.DataMember = "T");
        }
    }
}

/*
 * Tests ObjectForm, which binds members of an object to edit controls through FormField entries
 * that name a field, a property or a get and set method pair. The tests render the fields, check
 * that the controls show the member values, edit the controls, and save through the save button or
 * ForceSave. They then read the object back. They also cover a get-only field, a hidden save
 * button, failing writes, and the OF controls and point and size boxes, which carry the value in
 * their own property.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlleLix.ControlCollection.Tests
{
    public class ObjectFormTests
    {
        /// <summary>
        /// Person offers each kind of member the tests bind: public fields of several types, a
        /// property, and a private weight that is reached only through GetWeight and SetWeight.
        /// SetWeight rejects negative values and counts each successful set in SetCalls.
        /// </summary>
        public class Person
        {
            public int Age = 5;
            public int Id = 7;
            public string Name { get; set; } = "Ann";
            public int Level = 3;
            public bool Active;
            public string Color = "green";
            public string[] Tags = { "a", "b" };
            public Point Position = new Point(1, 2);
            public PointF PositionF = new PointF(1.5f, 2.5f);
            public Size Dimension = new Size(3, 4);
            public SizeF DimensionF = new SizeF(3.5f, 4.5f);
            int weight = 60;
            public int SetCalls;
            public int GetWeight() { return weight; }
            public void SetWeight(int value) { if (value < 0) throw new ArgumentOutOfRangeException(); weight = value; SetCalls++; }
        }

        static ObjectForm Render(Person p, params ObjectForm.FormField[] fields)
        {
            var form = new ObjectForm(p) { Width = 300 };
            // Fields are added to FormFields before RenderFields is called, the order every test
            // here keeps.
            form.FormFields.AddRange(fields);
            form.RenderFields();
            return form;
        }

        [Fact]
        public void ShowsTheMembersAndTheSaveButtonWritesThemBackAndRereadsThem()
        {
            var p = new Person();
            var age = new TextBox();
            var id = new TextBox();
            var name = new TextBox();
            var weight = new TextBox();
            // Id is marked get-only, Name is bound as a property, and Weight is bound through the
            // method pair, named get first, then set.
            var form = Render(p,
                new ObjectForm.FormField("Age", age, FieldDataType.Field, "Age"),
                new ObjectForm.FormField("Id", id, FieldDataType.Field, "Id").SetGetOnly(true),
                new ObjectForm.FormField("Name", name, FieldDataType.Property, "Name"),
                new ObjectForm.FormField("Weight", weight, FieldDataType.MethodGetSet, "GetWeight", "SetWeight"));
            int saved = 0;
            // The handler checks that the saved object is the bound instance and counts how often
            // the event is raised.
            form.SavedDataInObject += o => { Assert.Same(p, o); saved++; };
            var host = new Form();
            host.Controls.Add(form);
            host.Show();

            Assert.Equal(new[] { "5", "7", "Ann", "60" }, new[] { age.Text, id.Text, name.Text, weight.Text });
            // Each field's label text is expected two panels down, inside
            // form.Controls[0].Controls[0].
            Assert.Contains("Weight", form.Controls[0].Controls[0].Controls.OfType<Label>().Select(l => l.Text));
            age.Text = "12";
            id.Text = "99";
            name.Text = "Bob";
            weight.Text = "70";
            // Id changes behind the form while its box reads 99. After saving, the get-only Id
            // must keep 8 and its box show 8, so the save writes the editable members and reads
            // the members back into their controls.
            p.Id = 8;
            form.SaveButton.PerformClick();
            host.Close();

            Assert.Equal(1, saved);
            Assert.Equal(12, p.Age);
            Assert.Equal(8, p.Id);
            Assert.Equal("8", id.Text);
            Assert.Equal("Bob", p.Name);
            Assert.Equal(70, p.GetWeight());
            // A single SetCalls shows the set method ran once for the one save.
            Assert.Equal(1, p.SetCalls);
        }

        [Fact]
        public void SaveableFalseHidesTheSaveButtonAndForceSaveStillSaves()
        {
            var p = new Person();
            var age = new TextBox();
            var form = new ObjectForm(p) { Saveable = false };
            form.FormFields.Add(new ObjectForm.FormField("Age", age, FieldDataType.Field, "Age"));
            form.RenderFields();
            // With Saveable false the save button still exists but has no parent, so it is not on
            // the form.
            Assert.Null(form.SaveButton.Parent);

            age.Text = "21";
            // ForceSave writes the members without any button.
            form.ForceSave();
            Assert.Equal(21, p.Age);
        }

        [Fact]
        public void AWriteThatFailsThrowsAndRaisesNoSavedEvent()
        {
            var p = new Person();
            var age = new TextBox();
            var weight = new TextBox();
            var form = Render(p,
                new ObjectForm.FormField("Age", age, FieldDataType.Field, "Age"),
                new ObjectForm.FormField("Weight", weight, FieldDataType.MethodGetSet, "GetWeight", "SetWeight"));
            int saved = 0;
            form.SavedDataInObject += o => saved++;
            age.Text = "abc";
            // Parsing "abc" as an int throws FormatException, and Age keeps 5.
            Assert.Throws<FormatException>(() => form.ForceSave());
            Assert.Equal(5, p.Age);

            age.Text = "6";
            weight.Text = "-1";
            // A negative weight makes SetWeight throw, and called through reflection the exception
            // arrives wrapped in TargetInvocationException. The weight stays 60, and neither
            // failed save raises the saved event.
            Assert.Throws<System.Reflection.TargetInvocationException>(() => form.ForceSave());
            Assert.Equal(60, p.GetWeight());
            Assert.Equal(0, saved);
        }

        [Fact]
        public void ObjectFormControlsBindThroughTheirDefaultProperty()
        {
            var p = new Person();
            var level = new OFNumericUpDown();
            var active = new OFColorCheckBox();
            var color = new OFColorComboBox();
            // The combo box is given its choices before rendering, so the member's "green" can be
            // selected among them.
            color.Items.AddRange(new object[] { "red", "green" });
            var tags = new OFListBox<string>();
            var position = new PointBox();
            var positionF = new PointBoxF();
            var dimension = new SizeBox();
            var dimensionF = new SizeBoxF();
            var form = Render(p,
                new ObjectForm.FormField("Level", level, FieldDataType.Field, "Level"),
                new ObjectForm.FormField("Active", active, FieldDataType.Field, "Active"),
                new ObjectForm.FormField("Color", color, FieldDataType.Field, "Color"),
                new ObjectForm.FormField("Tags", tags, FieldDataType.Field, "Tags"),
                new ObjectForm.FormField("Position", position, FieldDataType.Field, "Position"),
                new ObjectForm.FormField("PositionF", positionF, FieldDataType.Field, "PositionF"),
                new ObjectForm.FormField("Dimension", dimension, FieldDataType.Field, "Dimension"),
                new ObjectForm.FormField("DimensionF", dimensionF, FieldDataType.Field, "DimensionF"));

            // The NumericUpDown shows the int field as a decimal, and each other control shows its
            // member through Checked, OFSelectedText, OFItems or Value.
            Assert.Equal(3m, level.Value);
            Assert.False(active.Checked);
            Assert.Equal("green", color.OFSelectedText);
            Assert.Equal(new object[] { "a", "b" }, tags.OFItems);
            Assert.Equal(new Point(1, 2), position.Value);
            Assert.Equal(new PointF(1.5f, 2.5f), positionF.Value);
            Assert.Equal(new Size(3, 4), dimension.Value);
            Assert.Equal(new SizeF(3.5f, 4.5f), dimensionF.Value);

            level.Value = 9;
            active.Checked = true;
            color.OFSelectedText = "red";
            // Tags is replaced by a new three-item array, and the member must receive those items.
            tags.OFItems = new object[] { "x", "y", "z" };
            position.Value = new Point(5, 6);
            positionF.Value = new PointF(5.5f, 6.5f);
            dimension.Value = new Size(7, 8);
            dimensionF.Value = new SizeF(7.5f, 8.5f);
            form.ForceSave();

            // The decimal 9 must be written back into the int field Level.
            Assert.Equal(9, p.Level);
            Assert.True(p.Active);
            Assert.Equal("red", p.Color);
            Assert.Equal(new[] { "x", "y", "z" }, p.Tags);
            Assert.Equal(new Point(5, 6), p.Position);
            Assert.Equal(new PointF(5.5f, 6.5f), p.PositionF);
            Assert.Equal(new Size(7, 8), p.Dimension);
            Assert.Equal(new SizeF(7.5f, 8.5f), p.DimensionF);
        }

        [Fact]
        public void ANumericUpDownKeepsItsValueWhenTheMemberIsOutOfItsRange()
        {
            // A Level of 500 lies above a NumericUpDown's default maximum of 100, so rendering
            // must neither throw nor change the preset 4.
            var p = new Person { Level = 500 };
            var level = new OFNumericUpDown { Value = 4 };
            Render(p, new ObjectForm.FormField("Level", level, FieldDataType.Field, "Level"));
            Assert.Equal(4m, level.Value);
        }
    }
}

/*
 * Edits any object through a two-column table of labels and editor controls, one row per
 * FormField, each naming a field, property or getter/setter method and the control property it
 * binds to. Fill FormFields, then call RenderFields, which rebuilds the table and copies object
 * values into the controls through fillField. Saving, from the button or ForceSave, first writes
 * every control value back through fillObject and setFieldData, then refreshes every control from
 * the object, then raises SavedDataInObject. Members are found by name through reflection,
 * searching public instance members declared on the object's own type before all public members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Drawing;

namespace AlleLix.ControlCollection
{
    [Serializable]
    public partial class ObjectForm : UserControl
    {

        /// <summary>
        /// Save button created once per form, exposed as SaveButton and placed in the last table
        /// row on each RenderFields call.
        /// </summary>
        [NonSerialized]
        Button button1 = new Button();
        protected override void OnResize(EventArgs e)
        {
            // While the vertical scrollbar shows, the table is narrowed by its width so the right
            // column is not drawn under it.
            if (panel1.VerticalScroll.Visible)
            {
                table.Width = panel1.Width - SystemInformation.VerticalScrollBarWidth;
            }
            else
            {
                table.Width = panel1.Width;
            }
            base.OnResize(e);
        }

        /// <summary>
        /// The edited object. While it is null, getFieldData returns an empty string, setFieldData
        /// does nothing, saving returns at once and RenderFields fills no controls.
        /// </summary>
        public object Object { get; set; }
        
        /// <summary>
        /// Chains with null so the designer path also runs InitializeComponent and the button
        /// setup.
        /// </summary>
        public ObjectForm() : this(null) { }

        public Button SaveButton { get { return button1; } }
        /// <summary>
        /// Only swaps the reference: controls keep the old values until RenderFields runs, and a
        /// save before that writes those values into the new object.
        /// </summary>
        internal void setObject(object o)
        {
            Object = o;
        }

        /// <summary>
        /// When false, RenderFields leaves the save button out; ForceSave still saves.
        /// </summary>
        bool _Saveable = true;
        public ObjectForm(object Object)
        {
            // Must come first, because table is created here and is used at the end of this
            // constructor.
            InitializeComponent();
            this.Object = Object;
            FormFields = new List<FormField>();
            button1.Text = "Save";

            button1.AccessibleName = "Save";
            button1.Click += Button1_Click;
            button1.FlatStyle = FlatStyle.Flat;
            // This empty subscription keeps the event from being null, so Button1_Click can raise
            // it without a null check.
            SavedDataInObject += ObjectForm_SavedDataInObject;
            // Drops the designer's percentage row styles before any rows are added.
            table.RowStyles.Clear();
        }

        private void ObjectForm_SavedDataInObject(object Object)
        {
            
        }

        /// <summary>
        /// Handlers receive the edited object after its values have been written back and the
        /// controls refreshed.
        /// </summary>
        public delegate void SavedDataInObjectDelegate(object Object);
        public event SavedDataInObjectDelegate SavedDataInObject;

        public void ForceSave()
        {
            // Runs the same path as a button click; the handler does not use the null sender and
            // arguments.
            Button1_Click(null, null);
        }
        /// <summary>
        /// One table row: label text and font, editor control, which kind of member to bind and its
        /// names, and the control property to read and write. The Set methods return the same
        /// instance so calls can be chained.
        /// </summary>
        [Serializable]
        public class FormField
        {
            /// <summary>
            /// Set only by the constructors, and hidden from the designer grid and from designer
            /// code generation.
            /// </summary>
            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public Control Control { get; private set; }
            public string Name { get; set; }
            /// <summary>
            /// Selects which name is used: Field uses FieldName, Property uses PropertyName,
            /// MethodGet and MethodGetSet use GetterName, and MethodSet and MethodGetSet use
            /// SetterName. NONE makes fillField skip the row.
            /// </summary>
            public FieldDataType FieldDataType { get; set; }
            public string PropertyName { get; set; }
            public string FieldName { get; set; }
            public string GetterName { get; set; }
            public string SetterName { get; set; }
            /// <summary>
            /// When true, setFieldData returns before any lookup, so the row shows the value but
            /// saving leaves the member unchanged.
            /// </summary>
            public bool GetOnly { get; set; }
            public Font LabelFont { get; set; }
            /// <summary>
            /// The exact text "Text" uses Control.Text directly; any other name is looked up by
            /// reflection on the control, and if nothing matches, nothing is read or written.
            /// </summary>
            public string ControlPropertyName { get; set; }
            public string AccessibleLabelName { get; set; }
            public FormField SetAccessibleLableName(string accessiblename)
            {
                AccessibleLabelName = accessiblename;
                return this;
            }
            /// <summary>
            /// Needed for MethodSet or MethodGetSet rows built with the four-argument constructor,
            /// which passes a null setter name; with no name set, setFieldData writes nothing.
            /// </summary>
            public FormField SetSetterName(string setterName)
            {
                SetterName = setterName;
                return this;
            }
            public FormField SetControlPropertyName(string controlPropertyName)
            {
                ControlPropertyName = controlPropertyName;
                return this;
            }
            public FormField SetGetOnly(bool getOnly)
            {
                GetOnly = getOnly;
                return this;
            }
            public FormField SetLableFont(Font lableFont)
            {
                LabelFont = lableFont;
                return this;
            }

            /// <summary>
            /// Delegates to the full constructor with defaults, so the control property is resolved
            /// from the control type there.
            /// </summary>
            public FormField(string name, Control control, FieldDataType fieldDataType, string aspectName) : this(name, control, fieldDataType, aspectName,null,null,false,null) { }
            [Obsolete("Contructor is Obsolete, please use the other one instead and assign the additional fields with the methods.")]
            public FormField(string name,Control control,FieldDataType fieldDataType,string aspectName,string setterName = null,string controlPropertyName = null,bool GetOnly = false,Font labelFont = null) {
                Name = name;
                Control = control;
                // Without an explicit name, a control implementing IObjectFormControl supplies its
                // DefaultProperty, for example "OFSelectedText" for OFColorComboBox; any other
                // control falls back to "Text".
                if(controlPropertyName == null)
                {
                    if(typeof(IObjectFormControl).IsAssignableFrom(control.GetType()))
                    {
                        controlPropertyName = ((IObjectFormControl)control).DefaultProperty;
                    }
                    else
                    {
                        controlPropertyName = "Text";
                    }
                }
                FieldDataType = fieldDataType;
                // aspectName goes into exactly one name slot, chosen by kind; for MethodGetSet it
                // becomes the getter, and setterName supplies the setter.
                if(fieldDataType == FieldDataType.Field)
                {
                    FieldName = aspectName;
                }
                else if(fieldDataType == FieldDataType.Property)
                {
                    PropertyName = aspectName;
                }
                else if(fieldDataType == FieldDataType.MethodGet || fieldDataType == FieldDataType.MethodGetSet)
                {
                    GetterName = aspectName;
                }
                // setterName is stored only for the two setter kinds and is ignored otherwise.
                if(fieldDataType == FieldDataType.MethodSet || fieldDataType == FieldDataType.MethodGetSet)
                {
                    SetterName = setterName;
                }
                LabelFont = labelFont;
                ControlPropertyName = controlPropertyName;
                this.GetOnly = GetOnly;
            }
            /// <summary>
            /// Defaults to a TextBox bound by Text to a property; until PropertyName is assigned,
            /// no property matches and reads yield an empty string.
            /// </summary>
            public FormField()
            {
                Control = new TextBox();
                
                ControlPropertyName = "Text";
                FieldDataType = FieldDataType.Property;
            }
        }

        /// <summary>
        /// The label is anchored to all four sides, so it fills its cell with left-aligned,
        /// vertically centered text; the font is changed only when one is given.
        /// </summary>
        Label getFieldDesc(string name, Font font=null)
        {
            Label l = new Label();
            l.Text = name;
            l.AutoSize = false;
            l.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            l.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            if (font != null) l.Font = font;
            
            return l;
        }

        /// <summary>
        /// Returns the bound member's value, taking the first name match. Getters are invoked with
        /// no arguments. The result is an empty string when the object is null, no member matches,
        /// or the kind is MethodSet or NONE.
        /// </summary>
        private object getFieldData(FormField formField)
        {
            if (Object == null) return "";
            FormField f = formField;
            if (f.FieldDataType == FieldDataType.Field)
            {
                foreach(System.Reflection.FieldInfo fi in Object.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if(fi.Name.Equals(f.FieldName))
                    {
                        return fi.GetValue(Object);
                    }
                }
                // Reached only when the declared-only search found nothing, for example for a
                // member inherited from a base class; this search also covers public static
                // fields.
                foreach(System.Reflection.FieldInfo fi in Object.GetType().GetFields())
                {
                    if(fi.Name.Equals(f.FieldName))
                    {
                        return fi.GetValue(Object);
                    }
                }
            }
            else if (f.FieldDataType == FieldDataType.Property)
            {
                foreach (System.Reflection.PropertyInfo pi in Object.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (pi.Name.Equals(f.PropertyName))
                    {
                        return pi.GetValue(Object);
                    }
                }
                foreach (System.Reflection.PropertyInfo pi in Object.GetType().GetProperties())
                {
                    if (pi.Name.Equals(f.PropertyName))
                    {
                        return pi.GetValue(Object);
                    }
                }
            }
            else if (f.FieldDataType == FieldDataType.MethodGet || f.FieldDataType == FieldDataType.MethodGetSet)
            {
                foreach (System.Reflection.MethodInfo mi in Object.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (mi.Name.Equals(f.GetterName))
                    {
                        return mi.Invoke(Object, new object[] { });
                    }
                }
                foreach (System.Reflection.MethodInfo mi in Object.GetType().GetMethods())
                {
                    if (mi.Name.Equals(f.GetterName))
                    {
                        return mi.Invoke(Object, new object[] { });
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Writes data into the bound member, using the same two-pass lookup as getFieldData, and
        /// converts it to the member's type first. Rows with no object, GetOnly set or no matching
        /// member are left unwritten.
        /// </summary>
        private void setFieldData(FormField formField,object data)
        {
            if (Object == null) return;
            FormField f = formField;
            if (f.GetOnly) return;
            if (f.FieldDataType == FieldDataType.Field)
            {
                foreach (System.Reflection.FieldInfo fi in Object.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (fi.Name.Equals(f.FieldName))
                    {
                        // An array target accepts only array data, which is copied element by
                        // element into a new array of the target element type. For example,
                        // OFListBox's object[] holding "a" and "b" becomes a string[] for a
                        // string[] field. An element that cannot be cast makes Array.Copy throw.
                        if (fi.FieldType.IsArray)
                        {
                            if (!data.GetType().IsArray) return;
                            Array o = (Array)data;
                            Array a = Array.CreateInstance(fi.FieldType.GetElementType(), o.Length);
                            Array.Copy(o, a, o.Length);
                            data = a;
                        }
                        // IConvertible targets such as int, bool or string go through
                        // Convert.ChangeType: TextBox text "42" becomes 42 for an int field, and a
                        // NumericUpDown decimal 2.5 becomes 2, because Convert rounds to even.
                        // Object-typed targets take the data as it is.
                        if (fi.FieldType != typeof(Object) && typeof(IConvertible).IsAssignableFrom(fi.FieldType))
                        {
                            data = Convert.ChangeType(data, fi.FieldType);
                        }
                        fi.SetValue(Object, data);
                        return;
                    }
                }
                foreach (System.Reflection.FieldInfo fi in Object.GetType().GetFields())
                {
                    if (fi.Name.Equals(f.FieldName))
                    {
                        if (fi.FieldType.IsArray)
                        {
                            if (!data.GetType().IsArray) return;
                            Array o = (Array)data;
                            Array a = Array.CreateInstance(fi.FieldType.GetElementType(), o.Length);
                            Array.Copy(o, a, o.Length);
                            data = a;
                        }
                        if (fi.FieldType != typeof(Object) && typeof(IConvertible).IsAssignableFrom(fi.FieldType))
                        {
                            data = Convert.ChangeType(data, fi.FieldType);
                        }
                        fi.SetValue(Object, data);
                        return;
                    }
                }
            }
            else if (f.FieldDataType == FieldDataType.Property)
            {
                foreach (System.Reflection.PropertyInfo pi in Object.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (pi.Name.Equals(f.PropertyName))
                    {
                        if (pi.PropertyType.IsArray)
                        {
                            if (!data.GetType().IsArray) return;
                            Array o = (Array)data;
                            Array a = Array.CreateInstance(pi.PropertyType.GetElementType(), o.Length);
                            Array.Copy(o, a, o.Length);
                            data = a;
                        }
                        // Scanning the interface list gives the same answer here as
                        // IsAssignableFrom does in the field branch for class and struct types.
                        if (pi.PropertyType != typeof(Object) && System.Linq.Enumerable.Contains(pi.PropertyType.GetInterfaces(), typeof(IConvertible)))
                        {
                            data = Convert.ChangeType(data, pi.PropertyType);
                        }
                        pi.SetValue(Object, data);
                        return;
                    }
                }
                foreach (System.Reflection.PropertyInfo pi in Object.GetType().GetProperties())
                {
                    if (pi.Name.Equals(f.PropertyName))
                    {
                        if (pi.PropertyType.IsArray)
                        {
                            if (!data.GetType().IsArray) return;
                            Array o = (Array)data;
                            Array a = Array.CreateInstance(pi.PropertyType.GetElementType(), o.Length);
                            Array.Copy(o, a, o.Length);
                            data = a;
                        }
                        if (pi.PropertyType != typeof(Object) && System.Linq.Enumerable.Contains(pi.PropertyType.GetInterfaces(), typeof(IConvertible)))
                        {
                            data = Convert.ChangeType(data, pi.PropertyType);
                        }
                        pi.SetValue(Object, data);
                        return;
                    }
                }
            }
            else if (f.FieldDataType == FieldDataType.MethodSet || f.FieldDataType == FieldDataType.MethodGetSet)
            {
                // With no setter name, nothing is written.
                if (f.SetterName == null) return;
                
                foreach (System.Reflection.MethodInfo mi in Object.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (mi.Name.Equals(f.SetterName))
                    {
                        // The setter is invoked with exactly one argument, so the conversion
                        // targets its first parameter's type.
                        if (mi.GetParameters()[0].ParameterType.IsArray)
                        {
                            if (!data.GetType().IsArray) return;
                            Array o = (Array)data;
                            Array a = Array.CreateInstance(mi.GetParameters()[0].ParameterType.GetElementType(), o.Length);
                            Array.Copy(o, a, o.Length);
                            data = a;
                        }
                        if (mi.GetParameters()[0].ParameterType != typeof(Object) && typeof(IConvertible).IsAssignableFrom(mi.GetParameters()[0].ParameterType))
                        {
                            data = Convert.ChangeType(data, mi.GetParameters()[0].ParameterType);
                        }
                        mi.Invoke(Object, new object[] { data });
                        return;
                    }
                }
                foreach (System.Reflection.MethodInfo mi in Object.GetType().GetMethods())
                {
                    if (mi.Name.Equals(f.SetterName))
                    {
                        if (mi.GetParameters()[0].ParameterType.IsArray)
                        {
                            if (!data.GetType().IsArray) return;
                            Array o = (Array)data;
                            Array a = Array.CreateInstance(mi.GetParameters()[0].ParameterType.GetElementType(), o.Length);
                            Array.Copy(o, a, o.Length);
                            data = a;
                        }
                        if (mi.GetParameters()[0].ParameterType != typeof(Object) && typeof(IConvertible).IsAssignableFrom(mi.GetParameters()[0].ParameterType))
                        {
                            data = Convert.ChangeType(data, mi.GetParameters()[0].ParameterType);
                        }
                        mi.Invoke(Object, new object[] { data });
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the bound control value and passes it to setFieldData. A name declared on the
        /// control's own type, such as OFSelectedText, is found in the first pass; an inherited
        /// one, such as Checked or Value, is found in the second. Rows of kind NONE reach
        /// setFieldData, which matches no branch and writes nothing.
        /// </summary>
        private void fillObject(FormField formField)
        {
            FormField f = formField;
            if (f.ControlPropertyName == "Text")
            {
                setFieldData(f, formField.Control.Text);
            }
            else
            {
                foreach (System.Reflection.PropertyInfo pi in f.Control.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (pi.Name.Equals(f.ControlPropertyName))
                    {
                        setFieldData(f, pi.GetValue(f.Control));
                        return;
                    }
                }
                foreach (System.Reflection.PropertyInfo pi in f.Control.GetType().GetProperties())
                {
                    if (pi.Name.Equals(f.ControlPropertyName))
                    {
                        setFieldData(f, pi.GetValue(f.Control));
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Reverse of fillObject: fetches the member value through getFieldData and writes it into
        /// the control, converting it to the control property's type the same way setFieldData
        /// converts for members.
        /// </summary>
        private void fillField(FormField formField)
        {
            FormField f = formField;
            if (f.FieldDataType == FieldDataType.NONE) return;
            if (f.ControlPropertyName == "Text")
            {
                object data = getFieldData(f);
                // Any non-null value is shown through ToString, so an int 42 displays as "42"; a
                // null value leaves the text as it was.
                if (data != null) formField.Control.Text = data.ToString();
            }
            else
            {
                foreach (System.Reflection.PropertyInfo pi in f.Control.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (pi.Name.Equals(f.ControlPropertyName))
                    {
                        object data = getFieldData(f);
                        if (pi.PropertyType.IsArray)
                        {
                            // A null or non-array value leaves an array-typed control property
                            // untouched, for example an OFListBox keeps its items.
                            if (data == null || !data.GetType().IsArray) return;
                            Array o = (Array)data;
                            Array a = Array.CreateInstance(pi.PropertyType.GetElementType(), o.Length);
                            Array.Copy(o, a, o.Length);
                            data = a;
                        }
                        // Setter exceptions arrive wrapped by reflection. Only an inner
                        // ArgumentOutOfRangeException is swallowed, which leaves the control as it
                        // was, for example a NumericUpDown given a Value beyond its Maximum; any
                        // other error is rethrown.
                        try
                        {
                            if (pi.PropertyType != typeof(Object) && typeof(IConvertible).IsAssignableFrom(pi.PropertyType))
                            {
                                data = Convert.ChangeType(data, pi.PropertyType);
                            }
                            pi.SetValue(f.Control, data);
                        }
                        catch (System.Reflection.TargetInvocationException e)
                        {
                            if (e.InnerException.GetType() == typeof(ArgumentOutOfRangeException)) { }
                            else throw e;
                        }
                        return;
                    }
                }
                foreach (System.Reflection.PropertyInfo pi in f.Control.GetType().GetProperties())
                {
                    if (pi.Name.Equals(f.ControlPropertyName))
                    {
                        object data = getFieldData(f);
                        if (pi.PropertyType.IsArray)
                        {
                            if (data == null || !data.GetType().IsArray) return;
                            Array o = (Array)data;
                            Array a = Array.CreateInstance(pi.PropertyType.GetElementType(), o.Length);
                            Array.Copy(o, a, o.Length);
                            data = a;
                        }
                        try
                        {
                            if (pi.PropertyType != typeof(Object) && typeof(IConvertible).IsAssignableFrom(pi.PropertyType))
                            {
                                data = Convert.ChangeType(data, pi.PropertyType);
                            }
                            pi.SetValue(f.Control, data);
                        }
                        catch(System.Reflection.TargetInvocationException e)
                        {
                            if (e.InnerException.GetType() == typeof(ArgumentOutOfRangeException)) { }
                            else throw e;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// All controls are written to the object before any control is refreshed, so each control
        /// then shows the value as stored after conversion. For example, "007" typed into an int
        /// field reads back as "7". Only then is the event raised.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            if (Object == null) return;
            
            foreach (var f in FormFields)
            {
                fillObject(f);
            }
            foreach (var f in FormFields)
            {
                fillField(f);
            }
            SavedDataInObject(Object);
        }

        private void ObjectForm_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Rebuilds the table from FormFields: row i holds the label in column 0 and the control in
        /// column 1, and one extra row holds the save button. With 3 fields, RowCount is 4 and the
        /// button goes in row 3.
        /// </summary>
        public void RenderFields()
        {
            table.RowCount = FormFields.Count + 1;

            // Clears existing rows so repeated calls don't duplicate controls; only the labels
            // made here are disposed, as the row controls and the save button are added again.
            foreach (Control old in table.Controls.Cast<Control>().Where(c => table.GetColumn(c) == 0 && c != button1).ToList()) old.Dispose();
            // Removes the remaining row controls and the button from the table without disposing
            // them, so they can be added again below.
            table.Controls.Clear();
            for (int i = 0; i < FormFields.Count; i++)
            {
                FormField ff = FormFields[i];
                Label l = getFieldDesc(ff.Name, ff.LabelFont);
                l.AccessibleName = ff.AccessibleLabelName;
                var c = ff.Control;

                // Matching the label's height to the control keeps the two cells of a row aligned.
                l.Height = c.Height;
                if (Object != null)
                {
                    fillField(ff);
                }

                // Each column item starts at half the table width, for example 150 pixels each for
                // a 300-pixel table; the anchors then let it follow the cell.
                c.Width = table.Width / 2;
                l.Width = table.Width / 2;
                c.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                table.Controls.Add(l);
                table.Controls.Add(ff.Control);
                table.SetColumn(l, 0);
                table.SetColumn(ff.Control, 1);
                table.SetRow(l, i);
                table.SetRow(ff.Control, i);
            }
            table.RowStyles.Clear();
            if (_Saveable)
            {
                // The button spans both columns of the last row.
                table.Controls.Add(button1);
                table.SetColumn(button1, 0);
                table.SetColumnSpan(button1, 2);
                table.SetRow(button1, FormFields.Count);
                button1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                // Measures the button text in this control's font on a throwaway 1×1 bitmap, then
                // adds 20 pixels. A measured height of 15.3 gives 15 + 20 = 35.
                Bitmap b = new Bitmap(1, 1);
                Graphics g = Graphics.FromImage(b);
                SizeF s = g.MeasureString(button1.Text, Font);
                g.Dispose();
                b.Dispose();
                button1.Height = (int)s.Height + 20;

                table.RowStyles.Clear();

            }
        }

        /// <summary>
        /// Takes effect at the next RenderFields call.
        /// </summary>
        public bool Saveable { get => _Saveable; set => _Saveable = value; }

        private void table_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {

        }

        /// <summary>
        /// Starts as an empty list. Changes are picked up by the next RenderFields call or save.
        /// </summary>
        public List<FormField> FormFields { get; set; }

        private void table_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}

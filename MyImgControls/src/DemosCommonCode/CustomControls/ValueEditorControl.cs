/*
 * Lets the user edit one float value in three linked ways: a NumericUpDown, a TrackBar and a reset
 * button, with the minimum and maximum shown as labels inside a titled group box. All edits pass
 * through the NumericUpDown. Dragging the track bar and pressing reset both write to it, and its
 * ValueChanged handler copies the number into Value, moves the track bar to match and raises this
 * control's ValueChanged event. Setting MinValue, MaxValue or Step updates the NumericUpDown
 * limits and rebuilds the track bar range.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace DemosCommonCode.CustomControls
{
    /// <summary>
    /// Represents a control which allows to edit some value.
    /// </summary>
    public class ValueEditorControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Title shown in the group box, ahead of the unit of measure.
        /// </summary>
        private string valueName = "Value";

        /// <summary>
        /// When empty, the group box title is only the value name; otherwise it is appended after a
        /// comma.
        /// </summary>
        private string valueUnitOfMeasure = String.Empty;

        /// <summary>
        /// Copy of the NumericUpDown value, refreshed by its ValueChanged handler.
        /// </summary>
        private float value = 0;

        private float minValue = 0;

        private float maxValue = 100;

        /// <summary>
        /// Used only by the reset button; setting it does not change the current value.
        /// </summary>
        private float defaultValue = 0;

        /// <summary>
        /// Serves as both the NumericUpDown increment and the size of one track bar position.
        /// </summary>
        private float step = 1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GroupBox groupBoxEditor;

        private Label lbMaximum;

        private Label lbMinimum;

        /// <summary>
        /// Works in whole positions from 0 to N, where position p stands for MinValue + p * Step.
        /// </summary>
        private TrackBar trackBarValue;

        private Button buttonResetValue;

        /// <summary>
        /// Holds the authoritative value; the other editors write into it.
        /// </summary>
        private NumericUpDown numericValue;

        #endregion

        #region Event

        /// <summary>
        /// Occurs when value is changed.
        /// </summary>
        public event EventHandler ValueChanged = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueEditorControl"/> class.
        /// </summary>
        public ValueEditorControl()
        {
            InitializeComponent();

            // Must run after InitializeComponent so the group box exists; it replaces the resource
            // title with the value name.
            UpdateLabelText();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the value.
        /// </summary>
        [Description("Name of the value.")]
        public string ValueName
        {
            get
            {
                return valueName;
            }
            set
            {
                valueName = value;
                UpdateLabelText();
            }
        }

        /// <summary>
        /// Gets or sets the unit of measure of the value.
        /// </summary>
        [Description("Unit of measure of the value.")]
        public string ValueUnitOfMeasure
        {
            get
            {
                return valueUnitOfMeasure;
            }
            set
            {
                valueUnitOfMeasure = value;
                UpdateLabelText();
            }
        }

        /// <summary>
        /// Gets or sets the current value.
        /// </summary>
        [Description("Current value.")]
        [DefaultValue(0.0f)]
        public float Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
                // The NumericUpDown raises ValueChanged only when its value actually changes. Its
                // handler assigns the same number back, so the cycle stops after one pass.
                numericValue.Value = (decimal)value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        [Description("Minimum value.")]
        [DefaultValue(0.0f)]
        public float MinValue
        {
            get
            {
                return minValue;
            }
            set
            {
                minValue = value;
                // Invariant culture keeps the decimal separator a dot whatever the user's locale
                // is.
                lbMinimum.Text = value.ToString(CultureInfo.InvariantCulture);
                // NumericUpDown pulls its current value up to a new, higher minimum, which can
                // raise ValueChanged before the track bar is rebuilt.
                numericValue.Minimum = (decimal)value;
                UpdateTrackBarParameters();
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        [Description("Maximum value.")]
        [DefaultValue(100.0f)]
        public float MaxValue
        {
            get
            {
                return maxValue;
            }
            set
            {
                maxValue = value;
                lbMaximum.Text = value.ToString(CultureInfo.InvariantCulture);
                numericValue.Maximum = (decimal)value;
                UpdateTrackBarParameters();
            }
        }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        [Description("Default value.")]
        [DefaultValue(0.0f)]
        public float DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the value step.
        /// </summary>
        [Description("The value step.")]
        [DefaultValue(1.0f)]
        public float Step
        {
            get
            {
                return step;
            }
            set
            {
                step = value;
                // Arrow clicks and track bar positions both move by this amount.
                numericValue.Increment = (decimal)value;
                UpdateTrackBarParameters();
            }
        }

        /// <summary>
        /// Gets or sets the number of decimal places.
        /// </summary>
        [Description("The number of decimal places.")]
        [DefaultValue(0)]
        public int DecimalPlaces
        {
            get
            {
                return numericValue.DecimalPlaces;
            }
            set
            {
                numericValue.DecimalPlaces = value;
            }
        }

        #endregion

        #region Methods

        #region Event handlers

        /// <summary>
        /// "Value" trackbar change event handler.
        /// </summary>
        private void trackBarValue_Scroll(object sender, EventArgs e)
        {
            // calculate the new value
            float newValue = MinValue + trackBarValue.Value * Step;
            // set new value to the editor
            numericValue.Value = (decimal)Math.Min(newValue, MaxValue);
        }

        /// <summary>
        /// "Value" editor change event handler.
        /// </summary>
        private void numericValue_ValueChanged(object sender, EventArgs e)
        {
            // The order matters: Value is stored first, then the track bar is repositioned from
            // the NumericUpDown, then listeners are notified.
            Value = (float)numericValue.Value;
            UpdateTrackBarParameters();
            NotifyValueChanged();
        }

        /// <summary>
        /// "Reset value" button click event handler.
        /// </summary>
        private void buttonResetValue_Click(object sender, EventArgs e)
        {
            // Goes through the NumericUpDown so the track bar and the ValueChanged event update as
            // with any other edit.
            numericValue.Value = (decimal)defaultValue;
        }

        #endregion

        /// <summary>
        /// Notifies that the value is changed.
        /// </summary>
        private void NotifyValueChanged()
        {
            // Raises the event only when at least one handler is attached.
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Updates the parameters (minimum = 0, maximum = ((Max - Min) / Step)) and the value of trackbar.
        /// </summary>
        private void UpdateTrackBarParameters()
        {
            // Converts the float range into a count of whole positions. For example, Min 0, Max 10
            // and Step 3.8 give 10/3.8 ≈ 2.63, which rounds to 3. Position 3 then maps to 11.4,
            // which is why the scroll handler clamps the result to MaxValue.
            int maximum = (int)Math.Round((MaxValue - MinValue) / Step);

            trackBarValue.Minimum = 0;
            trackBarValue.Maximum = maximum;
            // One page is 10% of the positions, never less than 1. With 100 positions, a page is
            // 10 and ticks fall every 5.
            trackBarValue.LargeChange = (int)Math.Max(Math.Round(0.1 * maximum), 1);
            trackBarValue.TickFrequency = (int)Math.Max(0.05 * maximum, 1);

            // update the track bar position
            float trackBarPosition = ((float)numericValue.Value - MinValue) / Step;
            // Rounding keeps the position within 0..maximum because both are rounded from the same
            // ratio. Setting it in code does not raise Scroll, so this does not feed back into the
            // NumericUpDown.
            trackBarValue.Value = (int)Math.Round(trackBarPosition);
        }

        /// <summary>
        /// Updates the title of group box.
        /// </summary>
        private void UpdateLabelText()
        {
            // Example: name "Angle" with unit "deg" gives the title "Angle, deg".
            if (String.IsNullOrEmpty(ValueUnitOfMeasure))
                groupBoxEditor.Text = ValueName;
            else
                groupBoxEditor.Text = String.Format("{0}, {1}", ValueName, ValueUnitOfMeasure);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container when disposing explicitly; the child
            // controls are disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValueEditorControl));
            this.groupBoxEditor = new System.Windows.Forms.GroupBox();
            this.lbMaximum = new System.Windows.Forms.Label();
            this.lbMinimum = new System.Windows.Forms.Label();
            this.trackBarValue = new System.Windows.Forms.TrackBar();
            this.buttonResetValue = new System.Windows.Forms.Button();
            this.numericValue = new System.Windows.Forms.NumericUpDown();
            this.groupBoxEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericValue)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxEditor
            // 
            resources.ApplyResources(this.groupBoxEditor, "groupBoxEditor");
            this.groupBoxEditor.Controls.Add(this.lbMaximum);
            this.groupBoxEditor.Controls.Add(this.lbMinimum);
            this.groupBoxEditor.Controls.Add(this.trackBarValue);
            this.groupBoxEditor.Controls.Add(this.buttonResetValue);
            this.groupBoxEditor.Controls.Add(this.numericValue);
            this.groupBoxEditor.Name = "groupBoxEditor";
            this.groupBoxEditor.TabStop = false;
            // 
            // lbMaximum
            // 
            resources.ApplyResources(this.lbMaximum, "lbMaximum");
            this.lbMaximum.Name = "lbMaximum";
            // 
            // lbMinimum
            // 
            resources.ApplyResources(this.lbMinimum, "lbMinimum");
            this.lbMinimum.Name = "lbMinimum";
            // 
            // trackBarValue
            // 
            resources.ApplyResources(this.trackBarValue, "trackBarValue");
            this.trackBarValue.LargeChange = 2;
            this.trackBarValue.Maximum = 100;
            this.trackBarValue.Name = "trackBarValue";
            this.trackBarValue.TickFrequency = 5;
            this.trackBarValue.Scroll += new System.EventHandler(this.trackBarValue_Scroll);
            // 
            // buttonResetValue
            // 
            resources.ApplyResources(this.buttonResetValue, "buttonResetValue");
            this.buttonResetValue.Name = "buttonResetValue";
            this.buttonResetValue.UseVisualStyleBackColor = true;
            this.buttonResetValue.Click += new System.EventHandler(this.buttonResetValue_Click);
            // 
            // numericValue
            // 
            resources.ApplyResources(this.numericValue, "numericValue");
            this.numericValue.Name = "numericValue";
            this.numericValue.ValueChanged += new System.EventHandler(this.numericValue_ValueChanged);
            // 
            // ValueEditorControl
            // 
            this.Controls.Add(this.groupBoxEditor);
            this.Name = "ValueEditorControl";
            resources.ApplyResources(this, "$this");
            this.groupBoxEditor.ResumeLayout(false);
            this.groupBoxEditor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericValue)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

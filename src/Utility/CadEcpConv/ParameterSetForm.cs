/*
 * Shows the parameters of one ECP component in a three-column grid of name, value and unit, and
 * writes edited values back into the same parameter object when OK is pressed. The constructor
 * stores the component and its length, time and weight prefixes; a switch on ComponentType then
 * picks a Setup method that converts each stored value with ConvertFrom and adds one row per
 * parameter. Edit handlers check that each new value parses and note that something changed. On OK
 * a second switch picks the matching Update method, which reads the grid through UpdateParameters
 * and converts changed values back with negated exponents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using Obmenix.Mems.Libraries.Data;
using Obmenix.Mems.Libraries.Data.Ecp;

namespace Obmenix.Mems.Utility.CadEcpConv
{
    /// <summary>
    /// Modal editor for one EcpComponentParameter. Both Setup and Update methods depend on the grid
    /// rows staying in the exact order they were added, because values are matched to properties by
    /// row index only. The form changes the parameter object itself and only from buttonOK_Click,
    /// so a cancelled or read-only dialog leaves it untouched.
    /// </summary>
    public class ParameterSetForm : Form
    {
        /// <summary>
        /// These indexes must match the order of the AddRange call in InitializeComponent (name,
        /// value, unit). Each Rows.Add call passes its three values in the same order.
        /// </summary>
        private const int _PARAMETER_NAME_COLUMN_INDEX = 0;
        /// <summary>
        /// The edit handlers react only to this column, so the name and unit columns never go
        /// through the parse check.
        /// </summary>
        private const int _PARAMETER_VALUE_COLUMN_INDEX = 1;
        private const int _PARAMETER_UNIT_COLUMN_INDEX = 2;
        private System.ComponentModel.IContainer components;
        DataGridView _dataGridViewParameterSet;
        TableLayoutPanel _tableLayoutPanelParameterSet;
        FlowLayoutPanel _flowLayoutPanelButtons;
        Button _buttonOK;
        Button _buttonCancel;
        DataGridViewTextBoxColumn _parameterName;
        DataGridViewTextBoxColumn _parameterValue;
        DataGridViewTextBoxColumn _parameterUnit;

        /// <summary>
        /// SI prefixes for displayed values and unit labels. The constructor overwrites these
        /// defaults, and ConvertFrom and GetUnitText both read them, so a value and its unit text
        /// always use the same prefix.
        /// </summary>
        OrderType _lengthOrder = OrderType.Milli;
        OrderType _timeOrder = OrderType.Milli;
        OrderType _weightOrder = OrderType.Milli;

        /// <summary>
        /// Set by CellValueChanged once any cell changes. buttonOK_Click writes back to the
        /// parameter object only when this is true; Cancel clears it.
        /// </summary>
        bool _isUpdatedTable = false;
        /// <summary>
        /// True only after an Update method found at least one value that differs and stored it in
        /// the parameter object. IsUpdated exposes it to the caller.
        /// </summary>
        bool _isUpdated = false;
        /// <summary>
        /// Text of the value cell captured at CellBeginEdit. CellEndEdit puts it back when the new
        /// text does not parse, so a bad entry restores the last good value.
        /// </summary>
        string _preValue = String.Empty;

        /// <summary>
        /// The object shown and edited in place. When it is null the grid stays empty, the title
        /// keeps its placeholder, and OK does no write-back.
        /// </summary>
        EcpComponentParameter _ecpComponentParameter = null;

        /// <summary>
        /// Disposes the designer container when called from Dispose() rather than a finalizer. The
        /// base call then releases the form's child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a one-column table with the grid in a row that takes all spare height
        /// and a 35-pixel button row below it. AllowUserToAddRows is false, so the grid has no
        /// extra blank row and Rows.Count equals the number of parameter rows, which
        /// UpdateParameters needs. The name and unit columns are read-only. The button panel flows
        /// right to left, so Cancel, added first, sits at the right edge with OK to its left. The
        /// title holds a "[ComponentType]" placeholder that the constructor replaces.
        /// </summary>
        private void InitializeComponent()
        {

            this._dataGridViewParameterSet = new System.Windows.Forms.DataGridView();
            this._parameterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._parameterValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._parameterUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._tableLayoutPanelParameterSet = new System.Windows.Forms.TableLayoutPanel();
            this._flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridViewParameterSet)).BeginInit();
            this._tableLayoutPanelParameterSet.SuspendLayout();
            this._flowLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _dataGridViewParameterSet
            // 
            this._dataGridViewParameterSet.AllowUserToAddRows = false;
            this._dataGridViewParameterSet.AllowUserToDeleteRows = false;
            this._dataGridViewParameterSet.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dataGridViewParameterSet.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridViewParameterSet.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._parameterName,
            this._parameterValue,
            this._parameterUnit});
            this._dataGridViewParameterSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridViewParameterSet.Location = new System.Drawing.Point(3, 3);
            this._dataGridViewParameterSet.Name = "_dataGridViewParameterSet";
            this._dataGridViewParameterSet.RowHeadersVisible = false;
            this._dataGridViewParameterSet.RowTemplate.Height = 21;
            this._dataGridViewParameterSet.Size = new System.Drawing.Size(386, 433);
            this._dataGridViewParameterSet.TabIndex = 0;
            this._dataGridViewParameterSet.CellValueChanged += new DataGridViewCellEventHandler(dataGridViewParameterSet_CellValueChanged);
            this._dataGridViewParameterSet.CellBeginEdit += new DataGridViewCellCancelEventHandler(dataGridViewParameterSet_CellBeginEdit);
            this._dataGridViewParameterSet.CellEndEdit += new DataGridViewCellEventHandler(dataGridViewParameterSet_CellEndEdit);
            // 
            // _parameterName
            // 
            this._parameterName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._parameterName.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle
            {
                BackColor = System.Drawing.Color.LightGray,
                ForeColor = System.Drawing.Color.Black,
                SelectionBackColor = System.Drawing.Color.LightGray,
                SelectionForeColor = System.Drawing.Color.Black,
            };
            this._parameterName.HeaderText = "パラメータ名";
            this._parameterName.Name = "_parameterName";
            this._parameterName.ReadOnly = true;
            // 
            // _parameterValue
            // 
            this._parameterValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._parameterValue.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleRight,
            };
            this._parameterValue.HeaderText = "パラメータ値";
            this._parameterValue.MinimumWidth = 100;
            this._parameterValue.Name = "_parameterValue";
            // 
            // _parameterUnit
            // 
            this._parameterUnit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this._parameterUnit.DefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle
            {
                SelectionBackColor = System.Drawing.Color.White,
                SelectionForeColor = System.Drawing.Color.Black,
            };
            this._parameterUnit.HeaderText = "単位";
            this._parameterUnit.MinimumWidth = 35;
            this._parameterUnit.Name = "_parameterUnit";
            this._parameterUnit.ReadOnly = true;
            this._parameterUnit.Resizable = DataGridViewTriState.True;
            this._parameterUnit.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._parameterUnit.Width = 35;
            // 
            // _tableLayoutPanelParameterSet
            // 
            this._tableLayoutPanelParameterSet.ColumnCount = 1;
            this._tableLayoutPanelParameterSet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanelParameterSet.Controls.Add(this._dataGridViewParameterSet, 0, 0);
            this._tableLayoutPanelParameterSet.Controls.Add(this._flowLayoutPanelButtons, 0, 1);
            this._tableLayoutPanelParameterSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanelParameterSet.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanelParameterSet.Name = "_tableLayoutPanelParameterSet";
            this._tableLayoutPanelParameterSet.RowCount = 2;
            this._tableLayoutPanelParameterSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanelParameterSet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._tableLayoutPanelParameterSet.Size = new System.Drawing.Size(392, 474);
            this._tableLayoutPanelParameterSet.TabIndex = 1;
            // 
            // _flowLayoutPanelButtons
            // 
            this._flowLayoutPanelButtons.Controls.Add(this._buttonCancel);
            this._flowLayoutPanelButtons.Controls.Add(this._buttonOK);
            this._flowLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flowLayoutPanelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._flowLayoutPanelButtons.Location = new System.Drawing.Point(3, 442);
            this._flowLayoutPanelButtons.Name = "_flowLayoutPanelButtons";
            this._flowLayoutPanelButtons.Size = new System.Drawing.Size(386, 29);
            this._flowLayoutPanelButtons.TabIndex = 1;
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(308, 3);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 1;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            this._buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // _buttonOK
            // 
            this._buttonOK.Location = new System.Drawing.Point(227, 3);
            this._buttonOK.Name = "_buttonOK";
            this._buttonOK.Size = new System.Drawing.Size(75, 23);
            this._buttonOK.TabIndex = 0;
            this._buttonOK.Text = "OK";
            this._buttonOK.UseVisualStyleBackColor = true;
            this._buttonOK.Click += new EventHandler(buttonOK_Click);

            //
            // ParameterSetForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(392, 474);
            this.Controls.Add(this._tableLayoutPanelParameterSet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "ParameterSetForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "[ComponentType] パラメータセット";

            ((System.ComponentModel.ISupportInitialize)(this._dataGridViewParameterSet)).EndInit();
            this._tableLayoutPanelParameterSet.ResumeLayout(false);
            this._flowLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Field assignment must come before SetupComponentParameterTable, because the Setup
        /// methods read _ecpComponentParameter and the three prefix fields through ConvertFrom and
        /// GetUnitText.
        /// </summary>
        public ParameterSetForm(EcpComponentParameter ecpComponentParameter, OrderType lengthOrder, OrderType timeOrder, OrderType weightOrder)
        {
            // Creates the grid and the title text; the later steps add rows to that grid and edit
            // that text.
            InitializeComponent();
            _ecpComponentParameter = ecpComponentParameter;
            _lengthOrder = lengthOrder;
            _timeOrder = timeOrder;
            _weightOrder = weightOrder;
            // Fills the grid once. Rows are never rebuilt afterwards, so the prefixes chosen here
            // stay fixed for the life of the form.
            SetupComponentParameterTable();
            // The replacement is skipped for a null parameter, so the title then still shows the
            // literal placeholder.
            if (ecpComponentParameter != null)
            {
                string text = this.Text;
                // Replace swaps every "[ComponentType]" occurrence for the display name
                // EcpComponent.ComponentTypeToString gives for this type.
                this.Text = text.Replace("[ComponentType]", EcpComponent.ComponentTypeToString(ecpComponentParameter.ComponentType));
            }
        }

        /// <summary>
        /// Runs the full editing constructor first, so the rows and title are already in place
        /// before the read-only state is applied.
        /// </summary>
        public ParameterSetForm(EcpComponentParameter ecpComponentParameter, OrderType lengthOrder, OrderType timeOrder, OrderType weightOrder, bool isReadonly)
            : this(ecpComponentParameter, lengthOrder, timeOrder, weightOrder)
        {
            // A read-only grid raises no edits, so CellValueChanged never sets _isUpdatedTable in
            // this mode.
            _dataGridViewParameterSet.ReadOnly = isReadonly;
            if (isReadonly)
            {
                // With OK hidden, the only way out is the button relabelled "OK". It still runs
                // buttonCancel_Click, so the dialog returns DialogResult.Cancel and IsUpdated
                // stays false.
                _buttonOK.Visible = false;
                _buttonCancel.Text = "OK";
            }
        }

        /// <summary>
        /// Rescales a value dimension by dimension: each non-zero exponent makes one
        /// DataStateManager.ConvertFromStateUnit call with that unit type, the matching prefix and
        /// the exponent. Setup passes positive exponents to go from the stored value to the
        /// displayed one. Update passes the same exponents negated to go back, for example (-1, 1,
        /// -2) for display of a Young's modulus and (1, -1, 2) to store it.
        /// </summary>
        private double ConvertFrom(double source, int lengthPower, int weightPower, int timePower)
        {
            // A zero exponent skips the call, so a value with all three exponents zero comes back
            // unchanged.
            if (lengthPower != 0)
            {
                source = DataStateManager.ConvertFromStateUnit(source, UnitType.Length, _lengthOrder, lengthPower);
            }

            // Weight is applied after length and before time; every step works on the result of
            // the one before.
            if (weightPower != 0)
            {
                source = DataStateManager.ConvertFromStateUnit(source, UnitType.Weight, _weightOrder, weightPower);
            }

            if (timePower != 0)
            {
                source = DataStateManager.ConvertFromStateUnit(source, UnitType.Time, _timeOrder, timePower);
            }

            return source;
        }

        /// <summary>
        /// Builds a unit label from the three exponents. Weight, then length, then time go to the
        /// numerator when positive and to the denominator when negative, joined by "・", with the
        /// exponent written only when it is not 1. For (-1, 1, -2), with W, L and T standing for
        /// the prefix strings, this gives "Wg / Lm・Tsec2". For (-3, 1, 0) it gives "Wg / Lm3", and
        /// (1, 0, 0) gives just "Lm".
        /// </summary>
        private string GetUnitText(int lengthPower, int weightPower, int timePower)
        {
            string str = String.Empty;
            string numeratorStr = String.Empty;
            string denominatorStr = String.Empty;

            // weight
            if (weightPower > 0)
            {
                // Weight is handled first, so its numerator part needs no leading separator.
                numeratorStr = DataStateManager.ToOrderString(_weightOrder) + "g";
                if (weightPower != 1)
                {
                    numeratorStr += weightPower.ToString();
                }
            }
            else if (weightPower < 0)
            {
                // The exponent is negated so the denominator shows its size, for example "m2"
                // rather than "m-2". Only the local copy changes.
                weightPower = -weightPower;
                denominatorStr = DataStateManager.ToOrderString(_weightOrder) + "g";
                if (weightPower != 1)
                {
                    denominatorStr += weightPower.ToString();
                }
            }

            // length
            if (lengthPower > 0)
            {
                // The separator goes in only when an earlier dimension already wrote to the
                // numerator, so the label never starts with "・".
                if (numeratorStr != String.Empty)
                {
                    numeratorStr += "・";
                }
                numeratorStr += DataStateManager.ToOrderString(_lengthOrder) + "m";
                if (lengthPower != 1)
                {
                    numeratorStr += lengthPower.ToString();
                }
            }
            else if (lengthPower < 0)
            {
                // Same negation as for weight, so the denominator part shows a positive exponent.
                lengthPower = -lengthPower;
                // The separator is added only if weight already filled the denominator, for
                // example a weight exponent of -1 followed by a length exponent of -1.
                if (denominatorStr != String.Empty)
                {
                    denominatorStr += "・";
                }
                denominatorStr += DataStateManager.ToOrderString(_lengthOrder) + "m";
                if (lengthPower != 1)
                {
                    denominatorStr += lengthPower.ToString();
                }
            }

            // time
            if (timePower > 0)
            {
                if (numeratorStr != String.Empty)
                {
                    numeratorStr += "・";
                }
                // Time is written as "sec" after the prefix, and comes last in both numerator and
                // denominator.
                numeratorStr += DataStateManager.ToOrderString(_timeOrder) + "sec";
                if (timePower != 1)
                {
                    numeratorStr += timePower.ToString();
                }
            }
            else if (timePower < 0)
            {
                // Negated like the other dimensions so "sec2" appears under the line for an
                // exponent of -2.
                timePower = -timePower;
                if (denominatorStr != String.Empty)
                {
                    denominatorStr += "・";
                }
                denominatorStr += DataStateManager.ToOrderString(_timeOrder) + "sec";
                if (timePower != 1)
                {
                    denominatorStr += timePower.ToString();
                }
            }

            // The numerator, when present, is the start of the label.
            if (numeratorStr != String.Empty)
            {
                str = numeratorStr;
            }

            // A denominator alone gets a "1 / " prefix. For (0, 0, -1) the label is "1 / Tsec",
            // with T standing for the time prefix string.
            if (denominatorStr != String.Empty)
            {
                if (str != String.Empty)
                {
                    str += " / ";
                }
                else
                {
                    str = "1 / ";
                }
                str += denominatorStr;
            }
            // All three exponents zero give an empty string, which shows as a blank unit cell.
            return str;
        }

        /// <summary>
        /// Picks the Setup method for the component type. Each one casts the parameter to its own
        /// subclass, converts the values and adds one row per parameter.
        /// </summary>
        private int SetupComponentParameterTable()
        {
            // With no parameter no rows are added and the grid stays empty.
            if (_ecpComponentParameter == null)
                return 0;

            switch (_ecpComponentParameter.ComponentType)
            {
                case EcpComponentType.TwoTerminalComb:
                    return SetupTwoTerminalCombParameterTable();
                case EcpComponentType.Anchor:
                    return SetupAnchorParameterTable();
                case EcpComponentType.BeamSpring:
                    return SetupBeamSpringParameterTable();
                case EcpComponentType.OTypeSpring:
                    return SetupOTypeSpringParameterTable();
                case EcpComponentType.DoubleFoldedSpring1:
                    return SetupDoubleFoldedSpring1ParameterTable();
                case EcpComponentType.DoubleFoldedSpring2:
                    return SetupDoubleFoldedSpring2ParameterTable();
                case EcpComponentType.RigidBodyPlate:
                    return SetupRigidBodyPlateParameterTable();
                case EcpComponentType.RigidBodyFrame:
                    return SetupRigidBodyFrameParameterTable();
                case EcpComponentType.ElectrostaticParallelMonotony:
                    return SetupElectrostaticParallelMonotonyParameterTable();
                case EcpComponentType.PiezoelectricDrivingBeam:
                    return SetupPiezoelectricDrivingBeamParameterTable();
                case EcpComponentType.MagneticDrivingBeam:
                    return SetupMagneticDrivingBeamParameterTable();
                case EcpComponentType.AcousticActuator:
                    return SetupAcousticActuatorParameterTable();
                case EcpComponentType.AcousticChannel:
                    return SetupAcousticChannelParameterTable();
                case EcpComponentType.AcousticContainer:
                    return SetupAcousticContainerParameterTable();
                case EcpComponentType.AcousticPipe:
                    return SetupAcousticPipeParameterTable();
            }

            // Reached only for a type the switch does not list; no rows have been added then, so
            // this is the current row count.
            return _dataGridViewParameterSet.Rows.Count;
        }

        /// <summary>
        /// Lengths are shown with exponent (1, 0, 0), Young's modulus with (-1, 1, -2) and density
        /// with (-3, 1, 0). The row order here is the order UpdateAcousticActuatorParameters builds
        /// its array in.
        /// </summary>
        private int SetupAcousticActuatorParameterTable()
        {
            EcpAcousticActuatorParameter parameter = _ecpComponentParameter as EcpAcousticActuatorParameter;
            // The "as" cast gives null when the object is not this subclass, and then the grid
            // stays empty.
            if (parameter == null) return 0;

            double diagramRadius = ConvertFrom(parameter.DiagramRadius, 1, 0, 0);
            double diagramThickness = ConvertFrom(parameter.DiagramThickness, 1, 0, 0);
            double electrodeGap = ConvertFrom(parameter.ElectrodeGap, 1, 0, 0);
            double holeLength = ConvertFrom(parameter.HoleLength, 1, 0, 0);
            double frameWidth = ConvertFrom(parameter.FrameWidth, 1, 0, 0);
            double frameDepth = ConvertFrom(parameter.FrameDepth, 1, 0, 0);
            double diagramYoungsModulus = ConvertFrom(parameter.DiagramYoungsModulus, -1, 1, -2);
            // Poisson's ratio has no dimension, so it skips ConvertFrom and its unit cell is an
            // empty string.
            double diagramPoissonsRatio = parameter.DiagramPoissonsRatio;
            double diagramDensity = ConvertFrom(parameter.DiagramDensity, -3, 1, 0);

            string diagramLengthUnit = GetUnitText(1, 0, 0);
            string diagramMechanicalStressUnit = GetUnitText(-1, 1, -2);
            string diagramDensityUnit = GetUnitText(-3, 1, 0);

            // The "e" format gives six decimals and a three-digit exponent, for example 0.0025
            // becomes "2.500000e-003". Double.Parse reads that form back in the same culture.
            this._dataGridViewParameterSet.Rows.Add("ダイアグラムの半径 [Rd]", diagramRadius.ToString("e"), diagramLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("ダイアグラムの厚み [ThiD]", diagramThickness.ToString("e"), diagramLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("電極間距離 [Gap]", electrodeGap.ToString("e"), diagramLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("穴の長さ [Lh]", holeLength.ToString("e"), diagramLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("外枠の長さ [Lf]", frameWidth.ToString("e"), diagramLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("外枠の奥行き [ThiF]", frameDepth.ToString("e"), diagramLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("ダイアグラムのヤング率 [YoungD]", diagramYoungsModulus.ToString("e"), diagramMechanicalStressUnit);
            this._dataGridViewParameterSet.Rows.Add("ポアソン比 [PoissonD]", diagramPoissonsRatio.ToString("e"), "");
            this._dataGridViewParameterSet.Rows.Add("ダイアグラムの密度 [DensityD]", diagramDensity.ToString("e"), diagramDensityUnit);

            return 9;
        }

        /// <summary>
        /// All five values are lengths sharing one unit label. The row order matches the array in
        /// UpdateAcousticChannelParameters.
        /// </summary>
        private int SetupAcousticChannelParameterTable()
        {
            EcpAcousticChannelParameter parameter = _ecpComponentParameter as EcpAcousticChannelParameter;
            if (parameter == null) return 0;

            double ChannelLength = ConvertFrom(parameter.ChannelLength, 1, 0, 0);
            double ChannelRegionWidth = ConvertFrom(parameter.ChannelRegionWidth, 1, 0, 0);
            double ChannelRegionDepth = ConvertFrom(parameter.ChannelRegionDepth, 1, 0, 0);
            double FrameWidth = ConvertFrom(parameter.FrameWidth, 1, 0, 0);
            double FrameDepth = ConvertFrom(parameter.FrameDepth, 1, 0, 0);

            string ChannelLengthUnit = GetUnitText(1, 0, 0);

            this._dataGridViewParameterSet.Rows.Add("穴の長さ [Lh]", ChannelLength.ToString("e"), ChannelLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("穴の開いた領域の長さ [Lc]", ChannelRegionWidth.ToString("e"), ChannelLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("穴の開いた領域の奥行き [ThiC]", ChannelRegionDepth.ToString("e"), ChannelLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("外枠の長さ [Lf]", FrameWidth.ToString("e"), ChannelLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("外枠の奥行き [ThiF]", FrameDepth.ToString("e"), ChannelLengthUnit);

            return 3;
        }

        /// <summary>
        /// Five length rows, in the same order as the array in UpdateAcousticContainerParameters.
        /// </summary>
        private int SetupAcousticContainerParameterTable()
        {
            EcpAcousticContainerParameter parameter = _ecpComponentParameter as EcpAcousticContainerParameter;
            if (parameter == null) return 0;

            double CaveLength = ConvertFrom(parameter.CaveLength, 1, 0, 0);
            double CaveWidth = ConvertFrom(parameter.CaveWidth, 1, 0, 0);
            double CaveDepth = ConvertFrom(parameter.CaveDepth, 1, 0, 0);
            double FrameWidth = ConvertFrom(parameter.FrameWidth, 1, 0, 0);
            double FrameDepth = ConvertFrom(parameter.FrameDepth, 1, 0, 0);

            string CaveLengthUnit = GetUnitText(1, 0, 0);

            this._dataGridViewParameterSet.Rows.Add("空洞の縦の長さ [Wc]", CaveLength.ToString("e"), CaveLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("空洞の横の長さ [Lc]", CaveWidth.ToString("e"), CaveLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("空洞の奥行き [ThiC]", CaveDepth.ToString("e"), CaveLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("外枠の長さ [Lf]", FrameWidth.ToString("e"), CaveLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("外枠の奥行き [ThiF]", FrameDepth.ToString("e"), CaveLengthUnit);

            return 5;
        }

        /// <summary>
        /// Four length rows. PipeLength is read into a local named pipeWidth, and the row order
        /// matches UpdateAcousticPipeParameters.
        /// </summary>
        private int SetupAcousticPipeParameterTable()
        {
            EcpAcousticPipeParameter parameter = _ecpComponentParameter as EcpAcousticPipeParameter;
            if (parameter == null) return 0;

            double pipeWidth = ConvertFrom(parameter.PipeLength, 1, 0, 0);
            double pipeRadius = ConvertFrom(parameter.PipeRadius, 1, 0, 0);
            double frameWidth = ConvertFrom(parameter.FrameWidth, 1, 0, 0);
            double frameDepth = ConvertFrom(parameter.FrameDepth, 1, 0, 0);

            string pipeLengthUnit = GetUnitText(1, 0, 0);

            this._dataGridViewParameterSet.Rows.Add("細管の長さ [Lh]", pipeWidth.ToString("e"), pipeLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("細管の半径 [Rh]", pipeRadius.ToString("e"), pipeLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("外枠の長さ [Lf]", frameWidth.ToString("e"), pipeLengthUnit);
            this._dataGridViewParameterSet.Rows.Add("外枠の奥行き [ThiF]", frameDepth.ToString("e"), pipeLengthUnit);

            return 4;
        }

        /// <summary>
        /// Three length rows, matching the three-entry array in UpdateAnchorParameters.
        /// </summary>
        private int SetupAnchorParameterTable()
        {
            EcpAnchorParameter parameter = _ecpComponentParameter as EcpAnchorParameter;
            if (parameter == null) return 0;

            double length = ConvertFrom(parameter.Length, 1, 0, 0);
            double width = ConvertFrom(parameter.Width, 1, 0, 0);
            double thickness = ConvertFrom(parameter.Thickness, 1, 0, 0);
            string lengthUnit = GetUnitText(1, 0, 0);

            this._dataGridViewParameterSet.Rows.Add("長さ [L]", length.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("幅 [W]", width.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("厚み [Thi]", thickness.ToString("e"), lengthUnit);

            return 3;
        }

        /// <summary>
        /// Lengths, then Young's modulus, density and resistivity. Resistivity is shown without
        /// conversion and with an empty unit cell.
        /// </summary>
        private int SetupBeamSpringParameterTable()
        {
            EcpBeamSpringParameter parameter = _ecpComponentParameter as EcpBeamSpringParameter;
            if (parameter == null) return 0;

            double length = ConvertFrom(parameter.Length, 1, 0, 0);
            double width = ConvertFrom(parameter.Width, 1, 0, 0);
            double thickness = ConvertFrom(parameter.Thickness, 1, 0, 0);
            double youngsModulus = ConvertFrom(parameter.YoungsModulus, -1, 1, -2);
            double density = ConvertFrom(parameter.Density, -3, 1, 0);
            double resistivity = parameter.Resistivity;

            string lengthUnit = GetUnitText(1, 0, 0);
            string machanicalStressUnit = GetUnitText(-1, 1, -2);
            string densityUnit = GetUnitText(-3, 1, 0);

            this._dataGridViewParameterSet.Rows.Add("長さ [L]", length.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("幅 [W]", width.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("厚み [T]", thickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("ヤング率 [Young]", youngsModulus.ToString("e"), machanicalStressUnit);
            this._dataGridViewParameterSet.Rows.Add("密度 [Density]", density.ToString("e"), densityUnit);
            this._dataGridViewParameterSet.Rows.Add("抵抗率 [Resistivity]", resistivity.ToString("e"), "");

            return 6;
        }

        /// <summary>
        /// Five lengths, two widths and a thickness, then modulus, density and unconverted
        /// resistivity: eleven rows in the order UpdateDoubleFoldedSpring1Parameters uses.
        /// </summary>
        private int SetupDoubleFoldedSpring1ParameterTable()
        {
            EcpDoubleFoldedSpring1Parameter parameter = _ecpComponentParameter as EcpDoubleFoldedSpring1Parameter;
            if (parameter == null) return 0;

            double firstLength = ConvertFrom(parameter.FirstLength, 1, 0, 0);
            double secondLength = ConvertFrom(parameter.SecondLength, 1, 0, 0);
            double thirdLength = ConvertFrom(parameter.ThirdLength, 1, 0, 0);
            double fourthLength = ConvertFrom(parameter.ForthLength, 1, 0, 0);
            double fifthLength = ConvertFrom(parameter.FifthLength, 1, 0, 0);
            double firstWidth = ConvertFrom(parameter.FirstWidth, 1, 0, 0);
            double secondWidth = ConvertFrom(parameter.SecondWidth, 1, 0, 0);
            double thickness = ConvertFrom(parameter.Thickness, 1, 0, 0);
            double youngsModulus = ConvertFrom(parameter.YoungsModulus, -1, 1, -2);
            double density = ConvertFrom(parameter.Density, -3, 1, 0);
            double resistivity = parameter.Resistivity;

            string lengthUnit = GetUnitText(1, 0, 0);
            string machanicalStressUnit = GetUnitText(-1, 1, -2);
            string densityUnit = GetUnitText(-3, 1, 0);

            this._dataGridViewParameterSet.Rows.Add("長さ [L1]", firstLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("長さ [L2]", secondLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("長さ [L3]", thirdLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("長さ [L4]", fourthLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("長さ [L5]", fifthLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("幅 [W1]", firstWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("幅 [W2]", secondWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("厚み [Thi]", thickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("ヤング率 [Young]", youngsModulus.ToString("e"), machanicalStressUnit);
            this._dataGridViewParameterSet.Rows.Add("密度 [Density]", density.ToString("e"), densityUnit);
            this._dataGridViewParameterSet.Rows.Add("抵抗率 [Resistivity]", resistivity.ToString("e"), "");

            return 11;
        }

        /// <summary>
        /// Ten rows: eight lengths including the two tab lengths, then modulus and density. There
        /// is no resistivity row here, unlike the first double folded spring.
        /// </summary>
        private int SetupDoubleFoldedSpring2ParameterTable()
        {
            EcpDoubleFoldedSpring2Parameter parameter = _ecpComponentParameter as EcpDoubleFoldedSpring2Parameter;
            if (parameter == null) return 0;

            double firstLength = ConvertFrom(parameter.FirstLength, 1, 0, 0);
            double secondLength = ConvertFrom(parameter.SecondLength, 1, 0, 0);
            double thirdLength = ConvertFrom(parameter.ThirdLength, 1, 0, 0);
            double firstWidth = ConvertFrom(parameter.FirstWidth, 1, 0, 0);
            double secondWidth = ConvertFrom(parameter.SecondWidth, 1, 0, 0);
            double thickness = ConvertFrom(parameter.Thickness, 1, 0, 0);
            double upperTabLength = ConvertFrom(parameter.UpperTabLength, 1, 0, 0);
            double lowerTabLength = ConvertFrom(parameter.LowerTabLength, 1, 0, 0);
            double youngsModulus = ConvertFrom(parameter.YoungsModulus, -1, 1, -2);
            double density = ConvertFrom(parameter.Density, -3, 1, 0);

            string lengthUnit = GetUnitText(1, 0, 0);
            string machanicalStressUnit = GetUnitText(-1, 1, -2);
            string densityUnit = GetUnitText(-3, 1, 0);

            this._dataGridViewParameterSet.Rows.Add("長さ [L1]", firstLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("長さ [L2]", secondLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("長さ [L3]", thirdLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("幅 [W1]", firstWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("幅 [W2]", secondWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("厚み [Thi]", thickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("端部の突出長 [Tab1]", upperTabLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("端部の突出長 [Tab2]", lowerTabLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("ヤング率 [Young]", youngsModulus.ToString("e"), machanicalStressUnit);
            this._dataGridViewParameterSet.Rows.Add("密度 [Density]", density.ToString("e"), densityUnit);

            return 10;
        }

        /// <summary>
        /// Five lengths and a density converted with the chosen prefixes. The DC bias voltage is
        /// shown as stored, with the fixed unit "V".
        /// </summary>
        private int SetupElectrostaticParallelMonotonyParameterTable()
        {
            EcpElectrostaticParallelMonotonyParameter parameter = _ecpComponentParameter as EcpElectrostaticParallelMonotonyParameter;
            if (parameter == null) return 0;

            double upperThickness = ConvertFrom(parameter.UpperThickness, 1, 0, 0);
            double lowerThickness = ConvertFrom(parameter.LowerThickness, 1, 0, 0);
            double length = ConvertFrom(parameter.Length, 1, 0, 0);
            double width = ConvertFrom(parameter.Width, 1, 0, 0);
            double gapWidth = ConvertFrom(parameter.GapWidth, 1, 0, 0);
            double density = ConvertFrom(parameter.Density, -3, 1, 0);
            // Voltage is not rescaled, so the "V" label stays right whatever prefixes the form was
            // given.
            double biasVolt = parameter.BiasVolt;

            string lengthUnit = GetUnitText(1, 0, 0);
            string densityUnit = GetUnitText(-3, 1, 0);

            this._dataGridViewParameterSet.Rows.Add("平板１の厚み [Thi1]", upperThickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("平板２の厚み [Thi2]", lowerThickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("奥行き [L]", length.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("幅 [W]", width.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("平板間距離 [Gap]", gapWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("密度 [Density]", density.ToString("e"), densityUnit);
            this._dataGridViewParameterSet.Rows.Add("直流バイアス電圧 [BiasVolt]", biasVolt.ToString("e"), "V");

            return 7;
        }

        /// <summary>
        /// Thirteen lengths, then Young's modulus and density for each of two layers. Magnetic flux
        /// density and resistivity are shown as stored with fixed labels "T" and "Ωcm": nineteen
        /// rows in the order of UpdateMagneticDrivingBeamParameters.
        /// </summary>
        private int SetupMagneticDrivingBeamParameterTable()
        {
            EcpMagneticDrivingBeamParameter parameter = _ecpComponentParameter as EcpMagneticDrivingBeamParameter;
            if (parameter == null) return 0;

            double cantileverWidth = ConvertFrom(parameter.CantileverWidth, 1, 0, 0);
            double cantileverLength = ConvertFrom(parameter.CantileverLength, 1, 0, 0);
            double cantileverFirstLayerThickness = ConvertFrom(parameter.CantileverFirstLayerThickness, 1, 0, 0);
            double cantileverSecondLayerThickness = ConvertFrom(parameter.CantileverSecondLayerThickness, 1, 0, 0);
            double cantileverHeight = ConvertFrom(parameter.CantileverHeight, 1, 0, 0);
            double coilLength = ConvertFrom(parameter.CoilLength, 1, 0, 0);
            double coilWidth = ConvertFrom(parameter.CoilWidth, 1, 0, 0);
            double coilLineWidth = ConvertFrom(parameter.CoilLineWidth, 1, 0, 0);
            double coilLineThickness = ConvertFrom(parameter.CoilLineThickness, 1, 0, 0);
            double coilFrontPosition = ConvertFrom(parameter.CoilFrontPosition, 1, 0, 0);
            double coilFirstLength = ConvertFrom(parameter.CoilFirstLength, 1, 0, 0);
            double coilSecondLength = ConvertFrom(parameter.CoilSecondLength, 1, 0, 0);
            double coilThirdLength = ConvertFrom(parameter.CoilThirdLength, 1, 0, 0);
            double firstLayerYoungsModulus = ConvertFrom(parameter.FirstLayerYoungsModulus, -1, 1, -2);
            double firstLayerDensity = ConvertFrom(parameter.FirstLayerDensity, -3, 1, 0);
            double secondLayerYoungsModulus = ConvertFrom(parameter.SecondLayerYoungsModulus, -1, 1, -2);
            double secondLayerDensity = ConvertFrom(parameter.SecondLayerDensity, -3, 1, 0);
            // These two values are not rescaled, so their fixed unit labels stay in step with the
            // stored values.
            double magneticFluxDensity = parameter.MagneticFluxDensity;
            double resistivity = parameter.Resistivity;

            string lengthUnit = GetUnitText(1, 0, 0);
            string machanicalStressUnit = GetUnitText(-1, 1, -2);
            string densityUnit = GetUnitText(-3, 1, 0);

            this._dataGridViewParameterSet.Rows.Add("カンチレバー部の幅 [Wcant]", cantileverWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("カンチレバー部の長さ [Lcant]", cantileverLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("カンチレバー部の第１層目の厚み [ThiCant1]", cantileverFirstLayerThickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("カンチレバー部の第２層目の厚み [ThiCant2]", cantileverSecondLayerThickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("カンチレバー部の基盤からの高さ [Hcant]", cantileverHeight.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("コイル部の縦の長さ [Lcoil]", coilLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("コイル部の横の長さ [Wcoil]", coilWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("コイル部の線幅 [Wline]", coilLineWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("コイル部の厚み [ThiLine]", coilLineThickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("コイル部の配線位置 [Yline]", coilFrontPosition.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("コイル部の配線長さ [Lline1]", coilFirstLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("コイル部の配線長さ [Lline2]", coilSecondLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("コイル部の配線長さ [Lline3]", coilThirdLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("１層目のヤング率 [Young1]", firstLayerYoungsModulus.ToString("e"), machanicalStressUnit);
            this._dataGridViewParameterSet.Rows.Add("１層目の密度 [Density1]", firstLayerDensity.ToString("e"), densityUnit);
            this._dataGridViewParameterSet.Rows.Add("２層目のヤング率 [Young2]", secondLayerYoungsModulus.ToString("e"), machanicalStressUnit);
            this._dataGridViewParameterSet.Rows.Add("２層目の密度 [Density2]", secondLayerDensity.ToString("e"), densityUnit);
            this._dataGridViewParameterSet.Rows.Add("磁束密度 [Bext]", magneticFluxDensity.ToString("e"), "T");
            this._dataGridViewParameterSet.Rows.Add("配線の抵抗率 [Resistivity]", resistivity.ToString("e"), "Ωcm");

            return 19;
        }

        /// <summary>
        /// The four widths and three lengths come from differently named properties (tip,
        /// horizontal, vertical, overall width; upper joint, length, lower joint), and they are
        /// listed in this order in UpdateOTypeSpringParameters too.
        /// </summary>
        private int SetupOTypeSpringParameterTable()
        {
            EcpOTypeSpringParameter parameter = _ecpComponentParameter as EcpOTypeSpringParameter;
            if (parameter == null) return 0;

            double firstWidth = ConvertFrom(parameter.TipWidth, 1, 0, 0);
            double secondWidth = ConvertFrom(parameter.HorizontalWidth, 1, 0, 0);
            double thridWidth = ConvertFrom(parameter.VerticalWidth, 1, 0, 0);
            double fourthWidth = ConvertFrom(parameter.Width, 1, 0, 0);
            double firstLength = ConvertFrom(parameter.UpperJointLength, 1, 0, 0);
            double secondLength = ConvertFrom(parameter.Length, 1, 0, 0);
            double thirdLength = ConvertFrom(parameter.LowerJointLength, 1, 0, 0);
            double thickness = ConvertFrom(parameter.Thickness, 1, 0, 0);
            double youngsModulus = ConvertFrom(parameter.YoungsModulus, -1, 1, -2);
            double density = ConvertFrom(parameter.Density, -3, 1, 0);
            double resistivity = parameter.Resistivity;

            string lengthUnit = GetUnitText(1, 0, 0);
            string machanicalStressUnit = GetUnitText(-1, 1, -2);
            string densityUnit = GetUnitText(-3, 1, 0);

            this._dataGridViewParameterSet.Rows.Add("バネ幅 [W1]", firstWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("バネ幅 [W2]", secondWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("バネ幅 [W3]", thridWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("バネ幅W4]", fourthWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("バネ長 [L1]", firstLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("バネ長 [L2]", secondLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("バネ長 [L3]", thirdLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("バネ厚 [Thi]", thickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("ヤング率 [Young]", youngsModulus.ToString("e"), machanicalStressUnit);
            this._dataGridViewParameterSet.Rows.Add("密度 [Density]", density.ToString("e"), densityUnit);
            this._dataGridViewParameterSet.Rows.Add("抵抗率 [Resistivity]", resistivity.ToString("e"), "");

            return 11;
        }

        /// <summary>
        /// Widths and thicknesses, then modulus and density per layer, then the piezoelectric
        /// constant shown as stored with the label "C / N". Rows go Young1, Density1, Young2,
        /// Density2, the same order as the update array.
        /// </summary>
        private int SetupPiezoelectricDrivingBeamParameterTable()
        {
            EcpPiezoelectricDrivingBeamParameter parameter = _ecpComponentParameter as EcpPiezoelectricDrivingBeamParameter;
            if (parameter == null) return 0;

            double width = ConvertFrom(parameter.Width, 1, 0, 0);
            double length = ConvertFrom(parameter.Length, 1, 0, 0);
            double firstLayerThickness = ConvertFrom(parameter.FirstLayerThickness, 1, 0, 0);
            double secondLayerThickness = ConvertFrom(parameter.SecondLayerThickness, 1, 0, 0);
            double firstLayerYoungsModulus = ConvertFrom(parameter.FirstLayerYoungsModulus, -1, 1, -2);
            double secondLayerYoungsModulus = ConvertFrom(parameter.SecondLayerYoungsModulus, -1, 1, -2);
            double firstLayerDensity = ConvertFrom(parameter.FirstLayerDensity, -3, 1, 0);
            double secondLayerDensity = ConvertFrom(parameter.SecondLayerDensity, -3, 1, 0);
            double piezoelectricConstant = parameter.PiezoelectricConstant;

            string lengthUnit = GetUnitText(1, 0, 0);
            string machanicalStressUnit = GetUnitText(-1, 1, -2);
            string densityUnit = GetUnitText(-3, 1, 0);

            this._dataGridViewParameterSet.Rows.Add("幅 [W]", width.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("長さ [L]", length.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("第１層(圧電薄膜)の厚み [Thi1]", firstLayerThickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("第２層 (弾性体) の厚み [Thi2]", secondLayerThickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("１層目のヤング率 [Young1]", firstLayerYoungsModulus.ToString("e"), machanicalStressUnit);
            this._dataGridViewParameterSet.Rows.Add("１層目の密度 [Density1]", firstLayerDensity.ToString("e"), densityUnit);
            this._dataGridViewParameterSet.Rows.Add("２層目のヤング率 [Young2]", secondLayerYoungsModulus.ToString("e"), machanicalStressUnit);
            this._dataGridViewParameterSet.Rows.Add("２層目の密度 [Density2]", secondLayerDensity.ToString("e"), densityUnit);
            this._dataGridViewParameterSet.Rows.Add("圧電定数 [D31]", piezoelectricConstant.ToString("e"), "C / N");

            return 9;
        }

        /// <summary>
        /// Inner and outer length, inner and outer width, thickness and density, in the order
        /// UpdateRigidBodyFrameParameters reads them.
        /// </summary>
        private int SetupRigidBodyFrameParameterTable()
        {
            EcpRigidBodyFrameParameter parameter = _ecpComponentParameter as EcpRigidBodyFrameParameter;
            if (parameter == null) return 0;

            double firstLength = ConvertFrom(parameter.InnerLength, 1, 0, 0);
            double secondLength = ConvertFrom(parameter.OuterLength, 1, 0, 0);
            double firstWidth = ConvertFrom(parameter.InnerWidth, 1, 0, 0);
            double secondWidth = ConvertFrom(parameter.OuterWidth, 1, 0, 0);
            double thickness = ConvertFrom(parameter.Thickness, 1, 0, 0);
            double density = ConvertFrom(parameter.Density, -3, 1, 0);

            string lengthUnit = GetUnitText(1, 0, 0);
            string densityUnit = GetUnitText(-3, 1, 0);

            this._dataGridViewParameterSet.Rows.Add("長さ [Li]", firstLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("長さ [Lo]", secondLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("幅 [Wi]", firstWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("幅 [Wo]", secondWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("厚み [Thi]", thickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("密度 [Density]", density.ToString("e"), densityUnit);

            return 6;
        }

        /// <summary>
        /// Three length rows and a density row; UpdateRigidBodyPlateParameters reads the same four
        /// rows in this order.
        /// </summary>
        private int SetupRigidBodyPlateParameterTable()
        {
            EcpRigidBodyPlateParameter parameter = _ecpComponentParameter as EcpRigidBodyPlateParameter;
            if (parameter == null) return 0;

            double length = ConvertFrom(parameter.Length, 1, 0, 0);
            double width = ConvertFrom(parameter.Width, 1, 0, 0);
            double thickness = ConvertFrom(parameter.Thickness, 1, 0, 0);
            double density = ConvertFrom(parameter.Density, -3, 1, 0);

            String lengthUnit = GetUnitText(1, 0, 0);
            String densityUnit = GetUnitText(-3, 1, 0);

            this._dataGridViewParameterSet.Rows.Add("長さ [L]", length.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("幅 [W]", width.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("厚み [T]", thickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("密度 [Density]", density.ToString("e"), densityUnit);

            return 0;
        }

        /// <summary>
        /// Fourteen rows: ten lengths, the repeat count, the height from the base, density and DC
        /// bias voltage. The repeat count sits between the lengths at index 10, matching the update
        /// array.
        /// </summary>
        private int SetupTwoTerminalCombParameterTable()
        {
            EcpTwoTerminalCombParameter parameter = _ecpComponentParameter as EcpTwoTerminalCombParameter;
            if (parameter == null) return 0;

            double firstGap = ConvertFrom(parameter.UpperGapWidth, 1, 0, 0);
            double secondGap = ConvertFrom(parameter.LowerGapWidth, 1, 0, 0);
            double initialWidth = ConvertFrom(parameter.OverlappedInitialWidth, 1, 0, 0);
            double length = ConvertFrom(parameter.CombLength, 1, 0, 0);
            double width = ConvertFrom(parameter.CombWidth, 1, 0, 0);
            double firstThickness = ConvertFrom(parameter.UpperCombThickness, 1, 0, 0);
            double secondThickness = ConvertFrom(parameter.LowerCombThickness, 1, 0, 0);
            double baseLength = ConvertFrom(parameter.Length, 1, 0, 0);
            double baseWidth1 = ConvertFrom(parameter.UpperWidth, 1, 0, 0);
            double baseWidth2 = ConvertFrom(parameter.LowerWidth, 1, 0, 0);
            double height = ConvertFrom(parameter.HeightFromBase, 1, 0, 0);
            double density = ConvertFrom(parameter.Density, -3, 1, 0);
            double biasVolt = parameter.BiasVolt;

            String lengthUnit = GetUnitText(1, 0, 0);
            String densityUnit = GetUnitText(-3, 1, 0);

            this._dataGridViewParameterSet.Rows.Add("櫛歯間のギャップ１ [Gap1]", firstGap.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("櫛歯間のギャップ２ [Gap2]", secondGap.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("初期重なり幅 [X0]", initialWidth.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("櫛歯の長さ [Lc]", length.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("櫛歯の幅 [Wc]", width.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("櫛歯の厚み１ [Thi1]", firstThickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("櫛歯の厚み２ [Thi2]", secondThickness.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("土台の長さ [Lm]", baseLength.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("土台の幅１ [Wm1]", baseWidth1.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("土台の幅２ [Wm2]", baseWidth2.ToString("e"), lengthUnit);
            // The repeat count is an integer, so it is shown in plain digits, for example "8",
            // rather than in exponent form.
            this._dataGridViewParameterSet.Rows.Add("繰り返し数 [Num]", parameter.RepeatCombNumber.ToString(), "");
            this._dataGridViewParameterSet.Rows.Add("基板からの高さ [Hm]", height.ToString("e"), lengthUnit);
            this._dataGridViewParameterSet.Rows.Add("密度 [Density]", density.ToString("e"), densityUnit);
            this._dataGridViewParameterSet.Rows.Add("直流バイアス電圧 [BiasVolt]", biasVolt.ToString("e"), "V");

            return 14;
        }

        /// <summary>
        /// Reads every value cell back into the array of currently displayed values. Row i must
        /// belong to parameters[i], which holds because each Update method builds its array in the
        /// order its Setup method added rows. An entry is replaced only when the parsed value
        /// differs, and the method returns true if at least one entry changed; the caller then
        /// writes the whole array back.
        /// </summary>
        private bool UpdateParameters(double[] parameters)
        {
            DataGridViewRowCollection rows = _dataGridViewParameterSet.Rows;

            int rowCount = rows.Count;

            // A row count that differs from the array length means the grid does not match this
            // component's layout. Nothing is read then and false is returned.
            if (rowCount != parameters.Length)
            {
                return false;
            }

            bool result = false;

            double parameter = 0;
            object cell = null;

            // Rows are visited in index order; the loop does not stop at a bad row, so later rows
            // are still read.
            for (int i = 0; i < rowCount; ++i)
            {
                cell = rows[i].Cells[_PARAMETER_VALUE_COLUMN_INDEX].Value;
                // A null cell is skipped and keeps its current array value.
                if (cell != null)
                {
                    try
                    {
                        // Double.Parse uses the current culture, as the "e" formatting in Setup
                        // did, so an untouched cell reads back its displayed text. For example
                        // "1.234568e+002" gives 123.4568.
                        parameter = Double.Parse(cell.ToString());
                        // The comparison is exact. A displayed value keeps only seven significant
                        // digits, so the parsed number may differ from the full stored value even
                        // when the cell was not edited, and it is then taken as changed.
                        if (parameter != parameters[i])
                        {
                            parameters[i] = parameter;
                            result = true;
                        }
                    }
                    catch (Exception exception)
                    {
                        // Text that does not parse shows the exception message. The array entry
                        // keeps its value, while the other rows are still processed.
                        MessageBox.Show(exception.Message, "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        cell = parameters[i];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the displayed values in row order using the same conversions as
        /// SetupAcousticActuatorParameterTable. If UpdateParameters reports a change, every field
        /// is written back with the exponents negated. Poisson's ratio is copied straight across.
        /// </summary>
        private void UpdateAcousticActuatorParameters()
        {
            EcpAcousticActuatorParameter parameter = _ecpComponentParameter as EcpAcousticActuatorParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.DiagramRadius, 1, 0, 0), 
                ConvertFrom(parameter.DiagramThickness, 1, 0, 0), 
                ConvertFrom(parameter.ElectrodeGap, 1, 0, 0), 
                ConvertFrom(parameter.HoleLength, 1, 0, 0), 
                ConvertFrom(parameter.FrameWidth, 1, 0, 0), 
                ConvertFrom(parameter.FrameDepth, 1, 0, 0), 
                ConvertFrom(parameter.DiagramYoungsModulus, -1, 1, -2), 
                parameter.DiagramPoissonsRatio, 
                ConvertFrom(parameter.DiagramDensity, -3, 1, 0)
            };

            // When nothing changed the parameter object is left alone and _isUpdated stays as it
            // was.
            if (UpdateParameters(currentValues))
            {
                // Every field is reassigned here, not only the changed ones, so unchanged values
                // also pass through the inverse ConvertFrom.
                parameter.DiagramRadius = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.DiagramThickness = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.ElectrodeGap = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.HoleLength = ConvertFrom(currentValues[3], -1, 0, 0);
                parameter.FrameWidth = ConvertFrom(currentValues[4], -1, 0, 0);
                parameter.FrameDepth = ConvertFrom(currentValues[5], -1, 0, 0);
                // (1, -1, 2) reverses the (-1, 1, -2) used for display; density below reverses
                // (-3, 1, 0) with (3, -1, 0).
                parameter.DiagramYoungsModulus = ConvertFrom(currentValues[6], 1, -1, 2);
                parameter.DiagramPoissonsRatio = currentValues[7];
                parameter.DiagramDensity = ConvertFrom(currentValues[8], 3, -1, 0);
                _isUpdated = true;
            }
        }

        /// <summary>
        /// Five lengths converted to display units, read back from the grid, and on any change all
        /// five are stored back with exponent -1.
        /// </summary>
        private void UpdateAcousticChannelParameters()
        {
            EcpAcousticChannelParameter parameter = _ecpComponentParameter as EcpAcousticChannelParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.ChannelLength, 1, 0, 0), 
                ConvertFrom(parameter.ChannelRegionWidth, 1, 0, 0), 
                ConvertFrom(parameter.ChannelRegionDepth, 1, 0, 0), 
                ConvertFrom(parameter.FrameWidth, 1, 0, 0), 
                ConvertFrom(parameter.FrameDepth, 1, 0, 0)
            };

            if (UpdateParameters(currentValues))
            {
                parameter.ChannelLength = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.ChannelRegionWidth = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.ChannelRegionDepth = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.FrameWidth = ConvertFrom(currentValues[3], -1, 0, 0);
                parameter.FrameDepth = ConvertFrom(currentValues[4], -1, 0, 0);
                _isUpdated = true;
            }
        }

        /// <summary>
        /// Same round trip as the channel: five lengths out with exponent 1, back with exponent -1
        /// once any row differs.
        /// </summary>
        private void UpdateAcousticContainerParameters()
        {
            EcpAcousticContainerParameter parameter = _ecpComponentParameter as EcpAcousticContainerParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.CaveLength, 1, 0, 0), 
                ConvertFrom(parameter.CaveWidth, 1, 0, 0), 
                ConvertFrom(parameter.CaveDepth, 1, 0, 0), 
                ConvertFrom(parameter.FrameWidth, 1, 0, 0), 
                ConvertFrom(parameter.FrameDepth, 1, 0, 0)
            };

            if (UpdateParameters(currentValues))
            {
                parameter.CaveLength = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.CaveWidth = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.CaveDepth = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.FrameWidth = ConvertFrom(currentValues[3], -1, 0, 0);
                parameter.FrameDepth = ConvertFrom(currentValues[4], -1, 0, 0);
                _isUpdated = true;
            }
        }

        /// <summary>
        /// Four lengths in the same order as the pipe table rows; PipeLength is the first entry.
        /// </summary>
        private void UpdateAcousticPipeParameters()
        {
            EcpAcousticPipeParameter parameter = _ecpComponentParameter as EcpAcousticPipeParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.PipeLength, 1, 0, 0), 
                ConvertFrom(parameter.PipeRadius, 1, 0, 0), 
                ConvertFrom(parameter.FrameWidth, 1, 0, 0), 
                ConvertFrom(parameter.FrameDepth, 1, 0, 0)
            };

            if (UpdateParameters(currentValues))
            {
                parameter.PipeLength = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.PipeRadius = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.FrameWidth = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.FrameDepth = ConvertFrom(currentValues[3], -1, 0, 0);
                _isUpdated = true;
            }
        }

        /// <summary>
        /// Smallest round trip: three lengths read from rows 0 to 2 and stored back only if one of
        /// them changed.
        /// </summary>
        private void UpdateAnchorParameters()
        {
            EcpAnchorParameter parameter = _ecpComponentParameter as EcpAnchorParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.Length, 1, 0, 0), 
                ConvertFrom(parameter.Width, 1, 0, 0), 
                ConvertFrom(parameter.Thickness, 1, 0, 0)
            };

            if (UpdateParameters(currentValues))
            {
                parameter.Length = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.Width = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.Thickness = ConvertFrom(currentValues[2], -1, 0, 0);
                _isUpdated = true;
            }
        }

        /// <summary>
        /// Lengths, modulus and density go back through inverse conversions, while resistivity at
        /// index 5 is copied as entered.
        /// </summary>
        private void UpdateBeamSpringParameters()
        {
            EcpBeamSpringParameter parameter = _ecpComponentParameter as EcpBeamSpringParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.Length, 1, 0, 0), 
                ConvertFrom(parameter.Width, 1, 0, 0), 
                ConvertFrom(parameter.Thickness, 1, 0, 0), 
                ConvertFrom(parameter.YoungsModulus, -1, 1, -2), 
                ConvertFrom(parameter.Density, -3, 1, 0), 
                parameter.Resistivity
            };

            if (UpdateParameters(currentValues))
            {
                parameter.Length = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.Width = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.Thickness = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.YoungsModulus = ConvertFrom(currentValues[3], 1, -1, 2);
                parameter.Density = ConvertFrom(currentValues[4], 3, -1, 0);
                parameter.Resistivity = currentValues[5];
                _isUpdated = true;
            }
        }

        /// <summary>
        /// Eleven entries whose order follows the table rows. Index 8 is the modulus, 9 the density
        /// and 10 the unconverted resistivity.
        /// </summary>
        private void UpdateDoubleFoldedSpring1Parameters()
        {
            EcpDoubleFoldedSpring1Parameter parameter = _ecpComponentParameter as EcpDoubleFoldedSpring1Parameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.FirstLength, 1, 0, 0), 
                ConvertFrom(parameter.SecondLength, 1, 0, 0), 
                ConvertFrom(parameter.ThirdLength, 1, 0, 0), 
                ConvertFrom(parameter.ForthLength, 1, 0, 0), 
                ConvertFrom(parameter.FifthLength, 1, 0, 0), 
                ConvertFrom(parameter.FirstWidth, 1, 0, 0), 
                ConvertFrom(parameter.SecondWidth, 1, 0, 0), 
                ConvertFrom(parameter.Thickness, 1, 0, 0), 
                ConvertFrom(parameter.YoungsModulus, -1, 1, -2), 
                ConvertFrom(parameter.Density, -3, 1, 0), 
                parameter.Resistivity
            };

            if (UpdateParameters(currentValues))
            {
                parameter.FirstLength = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.SecondLength = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.ThirdLength = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.ForthLength = ConvertFrom(currentValues[3], -1, 0, 0);
                parameter.FifthLength = ConvertFrom(currentValues[4], -1, 0, 0);
                parameter.FirstWidth = ConvertFrom(currentValues[5], -1, 0, 0);
                parameter.SecondWidth = ConvertFrom(currentValues[6], -1, 0, 0);
                parameter.Thickness = ConvertFrom(currentValues[7], -1, 0, 0);
                parameter.YoungsModulus = ConvertFrom(currentValues[8], 1, -1, 2);
                parameter.Density = ConvertFrom(currentValues[9], 3, -1, 0);
                parameter.Resistivity = currentValues[10];
                _isUpdated = true;
            }
        }

        /// <summary>
        /// Ten entries with no resistivity. The last two indexes hold modulus and density and use
        /// the inverse exponents.
        /// </summary>
        private void UpdateDoubleFoldedSpring2Parameters()
        {
            EcpDoubleFoldedSpring2Parameter parameter = _ecpComponentParameter as EcpDoubleFoldedSpring2Parameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.FirstLength, 1, 0, 0), 
                ConvertFrom(parameter.SecondLength, 1, 0, 0), 
                ConvertFrom(parameter.ThirdLength, 1, 0, 0), 
                ConvertFrom(parameter.FirstWidth, 1, 0, 0), 
                ConvertFrom(parameter.SecondWidth, 1, 0, 0), 
                ConvertFrom(parameter.Thickness, 1, 0, 0), 
                ConvertFrom(parameter.UpperTabLength, 1, 0, 0), 
                ConvertFrom(parameter.LowerTabLength, 1, 0, 0), 
                ConvertFrom(parameter.YoungsModulus, -1, 1, -2), 
                ConvertFrom(parameter.Density, -3, 1, 0), 
            };

            if (UpdateParameters(currentValues))
            {
                parameter.FirstLength = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.SecondLength = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.ThirdLength = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.FirstWidth = ConvertFrom(currentValues[3], -1, 0, 0);
                parameter.SecondWidth = ConvertFrom(currentValues[4], -1, 0, 0);
                parameter.Thickness = ConvertFrom(currentValues[5], -1, 0, 0);
                parameter.UpperTabLength = ConvertFrom(currentValues[6], -1, 0, 0);
                parameter.LowerTabLength = ConvertFrom(currentValues[7], -1, 0, 0);
                parameter.YoungsModulus = ConvertFrom(currentValues[8], 1, -1, 2);
                parameter.Density = ConvertFrom(currentValues[9], 3, -1, 0);
                _isUpdated = true;
            }
        }

        /// <summary>
        /// The bias voltage at index 6 is stored exactly as typed, since it was shown without
        /// conversion.
        /// </summary>
        private void UpdateElectrostaticParallelMonotonyParameters()
        {
            EcpElectrostaticParallelMonotonyParameter parameter = _ecpComponentParameter as EcpElectrostaticParallelMonotonyParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.UpperThickness, 1, 0, 0), 
                ConvertFrom(parameter.LowerThickness, 1, 0, 0), 
                ConvertFrom(parameter.Length, 1, 0, 0), 
                ConvertFrom(parameter.Width, 1, 0, 0), 
                ConvertFrom(parameter.GapWidth, 1, 0, 0), 
                ConvertFrom(parameter.Density, -3, 1, 0), 
                parameter.BiasVolt 
            };

            if (UpdateParameters(currentValues))
            {
                parameter.UpperThickness = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.LowerThickness = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.Length = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.Width = ConvertFrom(currentValues[3], -1, 0, 0);
                parameter.GapWidth = ConvertFrom(currentValues[4], -1, 0, 0);
                parameter.Density = ConvertFrom(currentValues[5], 3, -1, 0);
                parameter.BiasVolt = currentValues[6];
                _isUpdated = true;
            }
        }

        /// <summary>
        /// Nineteen entries. Indexes 0 to 12 are lengths, 13 to 16 alternate modulus and density
        /// for the two layers, and 17 and 18 are flux density and resistivity, copied without
        /// conversion.
        /// </summary>
        private void UpdateMagneticDrivingBeamParameters()
        {
            EcpMagneticDrivingBeamParameter parameter = _ecpComponentParameter as EcpMagneticDrivingBeamParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.CantileverWidth, 1, 0, 0), 
                ConvertFrom(parameter.CantileverLength, 1, 0, 0), 
                ConvertFrom(parameter.CantileverFirstLayerThickness, 1, 0, 0), 
                ConvertFrom(parameter.CantileverSecondLayerThickness, 1, 0, 0), 
                ConvertFrom(parameter.CantileverHeight, 1, 0, 0), 
                ConvertFrom(parameter.CoilLength, 1, 0, 0), 
                ConvertFrom(parameter.CoilWidth, 1, 0, 0), 
                ConvertFrom(parameter.CoilLineWidth, 1, 0, 0), 
                ConvertFrom(parameter.CoilLineThickness, 1, 0, 0), 
                ConvertFrom(parameter.CoilFrontPosition, 1, 0, 0), 
                ConvertFrom(parameter.CoilFirstLength, 1, 0, 0), 
                ConvertFrom(parameter.CoilSecondLength, 1, 0, 0), 
                ConvertFrom(parameter.CoilThirdLength, 1, 0, 0), 
                ConvertFrom(parameter.FirstLayerYoungsModulus, -1, 1, -2), 
                ConvertFrom(parameter.FirstLayerDensity, -3, 1, 0), 
                ConvertFrom(parameter.SecondLayerYoungsModulus, -1, 1, -2), 
                ConvertFrom(parameter.SecondLayerDensity, -3, 1, 0), 
                parameter.MagneticFluxDensity, 
                parameter.Resistivity
            };

            if (UpdateParameters(currentValues))
            {
                parameter.CantileverWidth = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.CantileverLength = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.CantileverFirstLayerThickness = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.CantileverSecondLayerThickness = ConvertFrom(currentValues[3], -1, 0, 0);
                parameter.CantileverHeight = ConvertFrom(currentValues[4], -1, 0, 0);
                parameter.CoilLength = ConvertFrom(currentValues[5], -1, 0, 0);
                parameter.CoilWidth = ConvertFrom(currentValues[6], -1, 0, 0);
                parameter.CoilLineWidth = ConvertFrom(currentValues[7], -1, 0, 0);
                parameter.CoilLineThickness = ConvertFrom(currentValues[8], -1, 0, 0);
                parameter.CoilFrontPosition = ConvertFrom(currentValues[9], -1, 0, 0);
                parameter.CoilFirstLength = ConvertFrom(currentValues[10], -1, 0, 0);
                parameter.CoilSecondLength = ConvertFrom(currentValues[11], -1, 0, 0);
                parameter.CoilThirdLength = ConvertFrom(currentValues[12], -1, 0, 0);
                parameter.FirstLayerYoungsModulus = ConvertFrom(currentValues[13], 1, -1, 2);
                parameter.FirstLayerDensity = ConvertFrom(currentValues[14], 3, -1, 0);
                parameter.SecondLayerYoungsModulus = ConvertFrom(currentValues[15], 1, -1, 2);
                parameter.SecondLayerDensity = ConvertFrom(currentValues[16], 3, -1, 0);
                parameter.MagneticFluxDensity = currentValues[17];
                parameter.Resistivity = currentValues[18];
                _isUpdated = true;
            }
        }

        /// <summary>
        /// Indexes follow the O-type spring rows: four widths, three lengths, thickness, modulus,
        /// density and resistivity at index 10.
        /// </summary>
        private void UpdateOTypeSpringParameters()
        {
            EcpOTypeSpringParameter parameter = _ecpComponentParameter as EcpOTypeSpringParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.TipWidth, 1, 0, 0), 
                ConvertFrom(parameter.HorizontalWidth, 1, 0, 0), 
                ConvertFrom(parameter.VerticalWidth, 1, 0, 0), 
                ConvertFrom(parameter.Width, 1, 0, 0), 
                ConvertFrom(parameter.UpperJointLength, 1, 0, 0), 
                ConvertFrom(parameter.Length, 1, 0, 0), 
                ConvertFrom(parameter.LowerJointLength, 1, 0, 0), 
                ConvertFrom(parameter.Thickness, 1, 0, 0), 
                ConvertFrom(parameter.YoungsModulus, -1, 1, -2), 
                ConvertFrom(parameter.Density, -3, 1, 0), 
                parameter.Resistivity
            };

            if (UpdateParameters(currentValues))
            {
                parameter.TipWidth = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.HorizontalWidth = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.VerticalWidth = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.Width = ConvertFrom(currentValues[3], -1, 0, 0);
                parameter.UpperJointLength = ConvertFrom(currentValues[4], -1, 0, 0);
                parameter.Length = ConvertFrom(currentValues[5], -1, 0, 0);
                parameter.LowerJointLength = ConvertFrom(currentValues[6], -1, 0, 0);
                parameter.Thickness = ConvertFrom(currentValues[7], -1, 0, 0);
                parameter.YoungsModulus = ConvertFrom(currentValues[8], 1, -1, 2);
                parameter.Density = ConvertFrom(currentValues[9], 3, -1, 0);
                parameter.Resistivity = currentValues[10];
                _isUpdated = true;
            }
        }

        /// <summary>
        /// The array order is Young1, Density1, Young2, Density2, the same as the table rows.
        /// </summary>
        private void UpdatePiezoelectricDrivingBeamParameters()
        {
            EcpPiezoelectricDrivingBeamParameter parameter = _ecpComponentParameter as EcpPiezoelectricDrivingBeamParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.Width, 1, 0, 0), 
                ConvertFrom(parameter.Length, 1, 0, 0), 
                ConvertFrom(parameter.FirstLayerThickness, 1, 0, 0), 
                ConvertFrom(parameter.SecondLayerThickness, 1, 0, 0), 
                ConvertFrom(parameter.FirstLayerYoungsModulus, -1, 1, -2), 
                ConvertFrom(parameter.FirstLayerDensity, -3, 1, 0), 
                ConvertFrom(parameter.SecondLayerYoungsModulus, -1, 1, -2), 
                ConvertFrom(parameter.SecondLayerDensity, -3, 1, 0), 
                parameter.PiezoelectricConstant
            };

            if (UpdateParameters(currentValues))
            {
                parameter.Width = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.Length = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.FirstLayerThickness = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.SecondLayerThickness = ConvertFrom(currentValues[3], -1, 0, 0);
                parameter.FirstLayerYoungsModulus = ConvertFrom(currentValues[4], 1, -1, 2);
                // The stores are written in a different order from the array, but each index still
                // goes to its own property: 6 is the second-layer modulus and 5 the first-layer
                // density.
                parameter.SecondLayerYoungsModulus = ConvertFrom(currentValues[6], 1, -1, 2);
                parameter.FirstLayerDensity = ConvertFrom(currentValues[5], 3, -1, 0);
                parameter.SecondLayerDensity = ConvertFrom(currentValues[7], 3, -1, 0);
                parameter.PiezoelectricConstant = currentValues[8];
                _isUpdated = true;
            }
        }

        /// <summary>
        /// Six entries matching the frame rows; only the density at index 5 uses the density
        /// exponents.
        /// </summary>
        private void UpdateRigidBodyFrameParameters()
        {
            EcpRigidBodyFrameParameter parameter = _ecpComponentParameter as EcpRigidBodyFrameParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.InnerLength, 1, 0, 0), 
                ConvertFrom(parameter.OuterLength, 1, 0, 0), 
                ConvertFrom(parameter.InnerWidth, 1, 0, 0), 
                ConvertFrom(parameter.OuterWidth, 1, 0, 0), 
                ConvertFrom(parameter.Thickness, 1, 0, 0), 
                ConvertFrom(parameter.Density, -3, 1, 0)
            };

            if (UpdateParameters(currentValues))
            {
                parameter.InnerLength = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.OuterLength = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.InnerWidth = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.OuterWidth = ConvertFrom(currentValues[3], -1, 0, 0);
                parameter.Thickness = ConvertFrom(currentValues[4], -1, 0, 0);
                parameter.Density = ConvertFrom(currentValues[5], 3, -1, 0);
                _isUpdated = true;
            }
        }

        /// <summary>
        /// Four entries matching the plate rows: three lengths, then density.
        /// </summary>
        private void UpdateRigidBodyPlateParameters()
        {
            EcpRigidBodyPlateParameter parameter = _ecpComponentParameter as EcpRigidBodyPlateParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.Length, 1, 0, 0), 
                ConvertFrom(parameter.Width, 1, 0, 0), 
                ConvertFrom(parameter.Thickness, 1, 0, 0), 
                ConvertFrom(parameter.Density, -3, 1, 0)
            };

            if (UpdateParameters(currentValues))
            {
                parameter.Length = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.Width = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.Thickness = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.Density = ConvertFrom(currentValues[3], 3, -1, 0);
                _isUpdated = true;
            }
        }

        /// <summary>
        /// The repeat count sits at index 10 as a double so it can go through UpdateParameters with
        /// the other values.
        /// </summary>
        private void UpdateTwoTerminalCombParameters()
        {
            EcpTwoTerminalCombParameter parameter = _ecpComponentParameter as EcpTwoTerminalCombParameter;
            if (parameter == null) return;

            double[] currentValues = new double[] { 
                ConvertFrom(parameter.UpperGapWidth, 1, 0, 0), 
                ConvertFrom(parameter.LowerGapWidth, 1, 0, 0), 
                ConvertFrom(parameter.OverlappedInitialWidth, 1, 0, 0),
                ConvertFrom(parameter.CombLength, 1, 0, 0),
                ConvertFrom(parameter.CombWidth, 1, 0, 0),
                ConvertFrom(parameter.UpperCombThickness, 1, 0, 0),
                ConvertFrom(parameter.LowerCombThickness, 1, 0, 0),
                ConvertFrom(parameter.Length, 1, 0, 0),
                ConvertFrom(parameter.UpperWidth, 1, 0, 0),
                ConvertFrom(parameter.LowerWidth, 1, 0, 0),
                parameter.RepeatCombNumber,
                ConvertFrom(parameter.HeightFromBase, 1, 0, 0),
                ConvertFrom(parameter.Density, -3, 1, 0),
                parameter.BiasVolt
            };

            if (UpdateParameters(currentValues))
            {
                parameter.UpperGapWidth = ConvertFrom(currentValues[0], -1, 0, 0);
                parameter.LowerGapWidth = ConvertFrom(currentValues[1], -1, 0, 0);
                parameter.OverlappedInitialWidth = ConvertFrom(currentValues[2], -1, 0, 0);
                parameter.CombLength = ConvertFrom(currentValues[3], -1, 0, 0);
                parameter.CombWidth = ConvertFrom(currentValues[4], -1, 0, 0);
                parameter.UpperCombThickness = ConvertFrom(currentValues[5], -1, 0, 0);
                parameter.LowerCombThickness = ConvertFrom(currentValues[6], -1, 0, 0);
                parameter.Length = ConvertFrom(currentValues[7], -1, 0, 0);
                parameter.UpperWidth = ConvertFrom(currentValues[8], -1, 0, 0);
                parameter.LowerWidth = ConvertFrom(currentValues[9], -1, 0, 0);
                // The cast truncates toward zero, so an entry of 3.7 is stored as 3 and "1e1" as
                // 10.
                parameter.RepeatCombNumber = (int)currentValues[10];
                parameter.HeightFromBase = ConvertFrom(currentValues[11], -1, 0, 0);
                // Density goes back with (3, -1, 0), reversing the (-3, 1, 0) used when building
                // the array.
                parameter.Density = ConvertFrom(currentValues[12], 3, -1, 0);
                parameter.BiasVolt = currentValues[13];
                _isUpdated = true;
            }
        }


        /// <summary>
        /// Valid after the dialog closes: true only when OK wrote at least one changed value into
        /// the parameter object. Cancel and the read-only mode leave it false.
        /// </summary>
        public bool IsUpdated
        {
            get { return _isUpdated; }
        }

        /// <summary>
        /// Saves the current text of a value cell before editing starts, so CellEndEdit can restore
        /// it if the new text does not parse.
        /// </summary>
        private void dataGridViewParameterSet_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            int columnIndex = e.ColumnIndex;
            if (columnIndex == _PARAMETER_VALUE_COLUMN_INDEX)
            {
                int rowIndex = e.RowIndex;
                DataGridViewRow row = _dataGridViewParameterSet.Rows[rowIndex];
                object cell = row.Cells[columnIndex].Value;
                // A null cell is saved as an empty string, and restoring it would blank the cell.
                _preValue = cell != null ? cell.ToString() : String.Empty;
            }
        }

        /// <summary>
        /// Checks each finished edit of a value cell at once, so a bad entry is reported right away
        /// rather than only on OK.
        /// </summary>
        private void dataGridViewParameterSet_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int columnIndex = e.ColumnIndex;
            if (columnIndex == _PARAMETER_VALUE_COLUMN_INDEX)
            {
                int rowIndex = e.RowIndex;
                DataGridViewRow row = _dataGridViewParameterSet.Rows[rowIndex];
                object cell = row.Cells[columnIndex].Value;
                // An empty or null cell becomes "", which Double.Parse rejects, so clearing a cell
                // also brings back the previous value.
                String parameter = cell != null ? cell.ToString() : String.Empty;

                try
                {
                    // Only the check matters here; the parsed number is thrown away and
                    // UpdateParameters parses the text again on OK.
                    Double.Parse(parameter);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Puts back the text saved at CellBeginEdit, then clears the saved value.
                    row.Cells[columnIndex].Value = _preValue;
                    _preValue = String.Empty;
                }
            }
        }

        /// <summary>
        /// Any committed change to a cell marks the table as changed. This only permits the
        /// write-back; the actual comparison is left to UpdateParameters.
        /// </summary>
        private void dataGridViewParameterSet_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_ecpComponentParameter != null && !_isUpdatedTable)
            {
                _isUpdatedTable = true;
            }
        }

        /// <summary>
        /// Dispatches to the Update method for the component type, then closes with DialogResult.OK
        /// whether or not anything was written.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Without a recorded cell change the switch and UpdateBounds are skipped entirely, and
            // the parameter object is not touched.
            if (_ecpComponentParameter != null && _isUpdatedTable)
            {
                switch (_ecpComponentParameter.ComponentType)
                {
                    case EcpComponentType.TwoTerminalComb:
                        UpdateTwoTerminalCombParameters();
                        break;
                    case EcpComponentType.Anchor:
                        UpdateAnchorParameters();
                        break;
                    case EcpComponentType.BeamSpring:
                        UpdateBeamSpringParameters();
                        break;
                    case EcpComponentType.OTypeSpring:
                        UpdateOTypeSpringParameters();
                        break;
                    case EcpComponentType.DoubleFoldedSpring1:
                        UpdateDoubleFoldedSpring1Parameters();
                        break;
                    case EcpComponentType.DoubleFoldedSpring2:
                        UpdateDoubleFoldedSpring2Parameters();
                        break;
                    case EcpComponentType.RigidBodyPlate:
                        UpdateRigidBodyPlateParameters();
                        break;
                    case EcpComponentType.RigidBodyFrame:
                        UpdateRigidBodyFrameParameters();
                        break;
                    case EcpComponentType.ElectrostaticParallelMonotony:
                        UpdateElectrostaticParallelMonotonyParameters();
                        break;
                    case EcpComponentType.PiezoelectricDrivingBeam:
                        UpdatePiezoelectricDrivingBeamParameters();
                        break;
                    case EcpComponentType.MagneticDrivingBeam:
                        UpdateMagneticDrivingBeamParameters();
                        break;
                    case EcpComponentType.AcousticActuator:
                        UpdateAcousticActuatorParameters();
                        break;
                    case EcpComponentType.AcousticChannel:
                        UpdateAcousticChannelParameters();
                        break;
                    case EcpComponentType.AcousticContainer:
                        UpdateAcousticContainerParameters();
                        break;
                    case EcpComponentType.AcousticPipe:
                        UpdateAcousticPipeParameters();
                        break;
                }
                // Runs after the type-specific update whenever the table was marked changed, even
                // if UpdateParameters then found no differing value.
                _ecpComponentParameter.UpdateBounds();
            }

            // DialogResult is set before Close, so a ShowDialog caller receives OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Both flags are cleared so the caller sees no update. Nothing is written to the parameter
        /// object on this path.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            _isUpdatedTable = false;
            _isUpdated = false;

            // Closing with Cancel leaves the parameter object as it was when the form opened,
            // because only buttonOK_Click changes it.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}

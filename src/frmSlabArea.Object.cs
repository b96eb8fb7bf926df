/*
 * Moves one slab rectangle's settings between a key-value Info store on a RectangleObject and the
 * form's controls, and copies the entered values into the slab defaults held on m_Rbf. The setter
 * keeps the passed object in m_Source, edits a Clone of it, and reads the slab type from its Tag.
 * It then clears every control and fills each one from its Info key, or from the m_Rbf default
 * when the key is absent, and enables controls by slab type, assignment mode and whether a lower
 * diameter is chosen. The getter writes the controls back into the clone's Info and removes keys
 * that don't apply to the chosen direction, mode or lower layer. It then stores the same values in
 * m_Rbf at index 0 for horizontal and 1 for vertical, so the next object that lacks a key shows
 * them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SYRALIO;
using RebarFactory;

namespace RebarFactory
{
	public partial class frmSlabArea : Form
	{
		/// <summary>
		/// Reading runs the whole save path and writing runs the whole load path, so each access of
		/// this property does real work rather than returning a field.
		/// </summary>
		public RectangleObject Object {
			get {
				// The slab type is written back as its enum name so the setter's Enum.Parse of Tag
				// round-trips it.
				m_Object.Tag = m_SlabType.ToString();

				// The four shared values are stored as floats, while the per-direction values
				// below are stored as raw text; the setter reads both back through ToString.
				// Convert.ToSingle throws FormatException on blank or non-numeric text, and the
				// exception propagates out of the getter.
				m_Object.Info.Set ("Thickness", Convert.ToSingle (txtThickness.Text));
				m_Object.Info.Set ("Level", Convert.ToSingle (txtLevel.Text));
				m_Object.Info.Set ("MaxLength", Convert.ToSingle (txtMaxLength.Text));
				m_Object.Info.Set ("MinLength", Convert.ToSingle (txtMinLength.Text));

				// Runs for Both or Horizontal, so a Vertical slab never gets these H keys written.
				if ( m_SlabType == SlabTypeEnum.Both || m_SlabType == SlabTypeEnum.Horizontal ) {
					m_Object.Info.Set ("HDiameter", cboHDiameter.Text);
					m_Object.Info.Set ("HLowerDiameter", cboHLowerDiameter.Text);
					// Pitch, start, end and spare are kept as the text typed, unparsed, unlike the
					// m_Rbf copies further down which are converted to numbers.
					m_Object.Info.Set ("HPitch", txtHPitch.Text);
					m_Object.Info.Set ("HStart", txtHStart.Text);
					m_Object.Info.Set ("HEnd", txtHRemain.Text);
					m_Object.Info.Set ("HSpare", txtHSpare.Text);

					// HChidori is a presence flag, since the setter only checks ContainsKey, so
					// unchecking must remove the key that the clone may already carry.
					if ( chkHChidori.Checked ) m_Object.Info.Set ("HChidori", true);
					else m_Object.Info.Remove ("HChidori");

					// Lower pitch and start belong to a lower layer only, and "無し" in the lower
					// diameter means there is none, so the keys are dropped in that case.
					if ( cboHLowerDiameter.Text != "無し" ) {
						m_Object.Info.Set ("HLowerPitch", txtHLowerPitch.Text);
						m_Object.Info.Set ("HLowerStart", txtHLowerStart.Text);
					}
					else {
						m_Object.Info.Remove ("HLowerPitch");
						m_Object.Info.Remove ("HLowerStart");
					}

					// Table mode records the table name and removes every end-shape and length
					// key, so an object switched from MaxLength keeps none of those values.
					if ( rdoHSlabTable.Checked ) {
						m_Object.Info.Set ("HAssign", "Table");
						m_Object.Info.Set ("HTable", txtHSlabTable.Text);

						m_Object.Info.Set ("HDiameter", cboHDiameter.Text);
						m_Object.Info.Set ("HPitch", txtHPitch.Text);
						m_Object.Info.Set ("HStart", txtHStart.Text);
						m_Object.Info.Set ("HEnd", txtHRemain.Text);
						m_Object.Info.Set ("HSpare", txtHSpare.Text);

						// HChidori is removed even if the box is checked, which matches
						// chkHChidori being disabled whenever table mode is on.
						m_Object.Info.Remove ("HChidori");
						m_Object.Info.Remove ("HLeftShape");
						m_Object.Info.Remove ("HRightShape");
						m_Object.Info.Remove ("HLeftLength");
						m_Object.Info.Remove ("HRightLength");
						m_Object.Info.Remove ("HJointLength");
						m_Object.Info.Remove ("HLowerLeftShape");
						m_Object.Info.Remove ("HLowerRightShape");
						m_Object.Info.Remove ("HLowerLeftLength");
						m_Object.Info.Remove ("HLowerRightLength");
						m_Object.Info.Remove ("HLowerJointLength");

						// As in MaxLength mode, "無し" stays in HLowerDiameter (set above) and only
						// the lower pitch and start are dropped.
						if ( cboHLowerDiameter.Text != "無し" ) {
							m_Object.Info.Set ("HLowerDiameter", cboHLowerDiameter.Text);
							m_Object.Info.Set ("HLowerPitch", txtHLowerPitch.Text);
							m_Object.Info.Set ("HLowerStart", txtHLowerStart.Text);
						}
						else {
							m_Object.Info.Remove ("HLowerPitch");
							m_Object.Info.Remove ("HLowerStart");
						}
					}
					else {
						// Any state without the table radio checked is saved as MaxLength, with
						// left/right shapes and lengths taken from the controls.
						m_Object.Info.Set ("HAssign", "MaxLength");
						m_Object.Info.Set ("HLeftShape", cboHLeftShape.Text);
						m_Object.Info.Set ("HRightShape", cboHRightShape.Text);
						m_Object.Info.Set ("HLeftLength", txtHLeftLength.Text);
						m_Object.Info.Set ("HRightLength", txtHRightLength.Text);
						m_Object.Info.Set ("HJointLength", txtHJointLength.Text);

						// Lower end shapes and lengths are saved only when a lower diameter is
						// chosen. Otherwise they are removed, together with the lower pitch and
						// start keys removed above.
						if ( cboHLowerDiameter.Text != "無し" ) {
							m_Object.Info.Set ("HLowerLeftShape", cboHLowerLeftShape.Text);
							m_Object.Info.Set ("HLowerRightShape", cboHLowerRightShape.Text);
							m_Object.Info.Set ("HLowerLeftLength", txtHLowerLeftLength.Text);
							m_Object.Info.Set ("HLowerRightLength", txtHLowerRightLength.Text);
							m_Object.Info.Set ("HLowerJointLength", txtHLowerJointLength.Text);
						}
						else {
							m_Object.Info.Remove ("HLowerLeftShape");
							m_Object.Info.Remove ("HLowerRightShape");
							m_Object.Info.Remove ("HLowerLeftLength");
							m_Object.Info.Remove ("HLowerRightLength");
							m_Object.Info.Remove ("HLowerJointLength");
						}

						// HTable is removed so that switching to MaxLength leaves no table name
						// behind.
						m_Object.Info.Remove ("HTable");
					}

					// A Horizontal slab drops all 21 V keys the vertical block can write, so a
					// clone that carried vertical data keeps only horizontal ones.
					if ( m_SlabType == SlabTypeEnum.Horizontal ) {
						m_Object.Info.Remove ("VDiameter");
						m_Object.Info.Remove ("VLowerDiameter");
						m_Object.Info.Remove ("VPitch");
						m_Object.Info.Remove ("VLowerPitch");
						m_Object.Info.Remove ("VStart");
						m_Object.Info.Remove ("VLowerStart");
						m_Object.Info.Remove ("VEnd");
						m_Object.Info.Remove ("VSpare");
						m_Object.Info.Remove ("VChidori");
						m_Object.Info.Remove ("VAssign");
						m_Object.Info.Remove ("VTable");
						m_Object.Info.Remove ("VLeftShape");
						m_Object.Info.Remove ("VLowerLeftShape");
						m_Object.Info.Remove ("VRightShape");
						m_Object.Info.Remove ("VLowerRightShape");
						m_Object.Info.Remove ("VLeftLength");
						m_Object.Info.Remove ("VLowerLeftLength");
						m_Object.Info.Remove ("VRightLength");
						m_Object.Info.Remove ("VLowerRightLength");
						m_Object.Info.Remove ("VJointLength");
						m_Object.Info.Remove ("VLowerJointLength");
					}
				}

				// Mirror of the horizontal block using the V controls, for Both or Vertical.
				if ( m_SlabType == SlabTypeEnum.Both || m_SlabType == SlabTypeEnum.Vertical ) {
					m_Object.Info.Set ("VDiameter", cboVDiameter.Text);
					m_Object.Info.Set ("VLowerDiameter", cboVLowerDiameter.Text);
					m_Object.Info.Set ("VPitch", txtVPitch.Text);
					m_Object.Info.Set ("VStart", txtVStart.Text);
					m_Object.Info.Set ("VEnd", txtVRemain.Text);
					m_Object.Info.Set ("VSpare", txtVSpare.Text);

					// Presence flag, read back by ContainsKey in the setter.
					if ( chkVChidori.Checked ) m_Object.Info.Set ("VChidori", true);
					else m_Object.Info.Remove ("VChidori");

					// With "無し" as lower diameter, the lower pitch and start keys are removed.
					if ( cboVLowerDiameter.Text != "無し" ) {
						m_Object.Info.Set ("VLowerPitch", txtVLowerPitch.Text);
						m_Object.Info.Set ("VLowerStart", txtVLowerStart.Text);
					}
					else {
						m_Object.Info.Remove ("VLowerPitch");
						m_Object.Info.Remove ("VLowerStart");
					}

					// Same table-mode cleanup as for H. VLowerDiameter keeps "無し".
					if ( rdoVSlabTable.Checked ) {
						m_Object.Info.Set ("VAssign", "Table");
						m_Object.Info.Set ("VTable", txtVSlabTable.Text);

						m_Object.Info.Set ("VDiameter", cboVDiameter.Text);
						m_Object.Info.Set ("VPitch", txtVPitch.Text);
						m_Object.Info.Set ("VStart", txtVStart.Text);
						m_Object.Info.Set ("VEnd", txtVRemain.Text);
						m_Object.Info.Set ("VSpare", txtVSpare.Text);

						// As on the H side, table mode drops VChidori, matching chkVChidori being
						// disabled in that mode.
						m_Object.Info.Remove ("VChidori");
						m_Object.Info.Remove ("VLeftShape");
						m_Object.Info.Remove ("VRightShape");
						m_Object.Info.Remove ("VLeftLength");
						m_Object.Info.Remove ("VRightLength");
						m_Object.Info.Remove ("VJointLength");
						m_Object.Info.Remove ("VLowerLeftShape");
						m_Object.Info.Remove ("VLowerRightShape");
						m_Object.Info.Remove ("VLowerLeftLength");
						m_Object.Info.Remove ("VLowerRightLength");
						m_Object.Info.Remove ("VLowerJointLength");

						if ( cboVLowerDiameter.Text != "無し" ) {
							m_Object.Info.Set ("VLowerDiameter", cboVLowerDiameter.Text);
							m_Object.Info.Set ("VLowerPitch", txtVLowerPitch.Text);
							m_Object.Info.Set ("VLowerStart", txtVLowerStart.Text);
						}
						else {
							m_Object.Info.Remove ("VLowerPitch");
							m_Object.Info.Remove ("VLowerStart");
						}
					}
					else {
						// Saved as MaxLength whenever the table radio is not checked.
						m_Object.Info.Set ("VAssign", "MaxLength");
						m_Object.Info.Set ("VLeftShape", cboVLeftShape.Text);
						m_Object.Info.Set ("VRightShape", cboVRightShape.Text);
						m_Object.Info.Set ("VLeftLength", txtVLeftLength.Text);
						m_Object.Info.Set ("VRightLength", txtVRightLength.Text);
						m_Object.Info.Set ("VJointLength", txtVJointLength.Text);

						// Lower end values are kept only with a lower layer.
						if ( cboVLowerDiameter.Text != "無し" ) {
							m_Object.Info.Set ("VLowerLeftShape", cboVLowerLeftShape.Text);
							m_Object.Info.Set ("VLowerRightShape", cboVLowerRightShape.Text);
							m_Object.Info.Set ("VLowerLeftLength", txtVLowerLeftLength.Text);
							m_Object.Info.Set ("VLowerRightLength", txtVLowerRightLength.Text);
							m_Object.Info.Set ("VLowerJointLength", txtVLowerJointLength.Text);
						}
						else {
							m_Object.Info.Remove ("VLowerLeftShape");
							m_Object.Info.Remove ("VLowerRightShape");
							m_Object.Info.Remove ("VLowerLeftLength");
							m_Object.Info.Remove ("VLowerRightLength");
							m_Object.Info.Remove ("VLowerJointLength");
						}

						// Clears any table name left from an earlier table-mode save.
						m_Object.Info.Remove ("VTable");
					}

					// A Vertical slab drops all 21 H keys, the full set the horizontal block
					// writes.
					if ( m_SlabType == SlabTypeEnum.Vertical ) {
						m_Object.Info.Remove ("HDiameter");
						m_Object.Info.Remove ("HLowerDiameter");
						m_Object.Info.Remove ("HPitch");
						m_Object.Info.Remove ("HLowerPitch");
						m_Object.Info.Remove ("HStart");
						m_Object.Info.Remove ("HLowerStart");
						m_Object.Info.Remove ("HEnd");
						m_Object.Info.Remove ("HSpare");
						m_Object.Info.Remove ("HChidori");
						m_Object.Info.Remove ("HAssign");
						m_Object.Info.Remove ("HTable");
						m_Object.Info.Remove ("HLeftShape");
						m_Object.Info.Remove ("HLowerLeftShape");
						m_Object.Info.Remove ("HRightShape");
						m_Object.Info.Remove ("HLowerRightShape");
						m_Object.Info.Remove ("HLeftLength");
						m_Object.Info.Remove ("HLowerLeftLength");
						m_Object.Info.Remove ("HRightLength");
						m_Object.Info.Remove ("HLowerRightLength");
						m_Object.Info.Remove ("HJointLength");
						m_Object.Info.Remove ("HLowerJointLength");
					}
				}

				// This second pass updates the shared m_Rbf defaults that the setter falls back on
				// for missing keys. As a result, the values read here become what the next object
				// without those keys shows. The Info writes above are already done if a conversion
				// here throws.
				m_Rbf.SlabThickness = Convert.ToSingle (txtThickness.Text);
				m_Rbf.SlabLevel = Convert.ToSingle (txtLevel.Text);
				m_Rbf.SlabMaxLength = Convert.ToSingle (txtMaxLength.Text);
				m_Rbf.SlabMinLength = Convert.ToSingle (txtMinLength.Text);

				// Index 0 holds horizontal defaults and index 1 vertical, matching the indices the
				// setter reads.
				if ( m_SlabType == SlabTypeEnum.Both || m_SlabType == SlabTypeEnum.Horizontal ) {
					m_Rbf.SlabDiameter[0] = cboHDiameter.Text;
					m_Rbf.SlabPitch[0] = Convert.ToSingle (txtHPitch.Text);
					m_Rbf.SlabStart[0] = Convert.ToSingle (txtHStart.Text);
					m_Rbf.SlabRemain[0] = Convert.ToSingle (txtHRemain.Text);
					// Spare is parsed as Int32, so text such as "1.5", which Info accepted as
					// text, throws here.
					m_Rbf.SlabSpare[0] = Convert.ToInt32 (txtHSpare.Text);
					m_Rbf.SlabChidori[0] = chkHChidori.Checked;
					m_Rbf.SlabLowerDiameter[0] = cboHLowerDiameter.Text;
					// With no lower layer, the lower pitch and start defaults keep their previous
					// values instead of being overwritten.
					if ( cboHLowerDiameter.Text != "無し" ) {
						m_Rbf.SlabLowerPitch[0] = Convert.ToSingle (txtHLowerPitch.Text);
						m_Rbf.SlabLowerStart[0] = Convert.ToSingle (txtHLowerStart.Text);
					}

					// End shapes and lengths reach m_Rbf only in MaxLength mode; table mode leaves
					// those defaults alone. SlabAssign is not written here, so the default mode
					// the setter applies comes from whatever m_Rbf.SlabAssign holds.
					if ( rdoHMaxLength.Checked ) {
						m_Rbf.SlabLeftShape[0] = cboHLeftShape.Text;
						m_Rbf.SlabRightShape[0] = cboHRightShape.Text;
						m_Rbf.SlabLeftLength[0] = Convert.ToSingle (txtHLeftLength.Text);
						m_Rbf.SlabRightLength[0] = Convert.ToSingle (txtHRightLength.Text);
						m_Rbf.SlabJointLength[0] = Convert.ToSingle (txtHJointLength.Text);
						if ( cboHLowerDiameter.Text != "無し") {
							m_Rbf.SlabLowerLeftShape[0] = cboHLowerLeftShape.Text;
							m_Rbf.SlabLowerRightShape[0] = cboHLowerRightShape.Text;
							m_Rbf.SlabLowerLeftLength[0] = Convert.ToSingle (txtHLowerLeftLength.Text);
							m_Rbf.SlabLowerRightLength[0] = Convert.ToSingle (txtHLowerRightLength.Text);
							m_Rbf.SlabLowerJointLength[0] = Convert.ToSingle (txtHLowerJointLength.Text);
						}
					}
				}

				// Vertical defaults at index 1, same rules as index 0.
				if ( m_SlabType == SlabTypeEnum.Both || m_SlabType == SlabTypeEnum.Vertical ) {
					m_Rbf.SlabDiameter[1] = cboVDiameter.Text;
					m_Rbf.SlabPitch[1] = Convert.ToSingle (txtVPitch.Text);
					m_Rbf.SlabStart[1] = Convert.ToSingle (txtVStart.Text);
					m_Rbf.SlabRemain[1] = Convert.ToSingle (txtVRemain.Text);
					m_Rbf.SlabSpare[1] = Convert.ToInt32 (txtVSpare.Text);
					m_Rbf.SlabChidori[1] = chkVChidori.Checked;
					m_Rbf.SlabLowerDiameter[1] = cboVLowerDiameter.Text;
					// Lower pitch and start defaults change only when a lower diameter is chosen.
					if ( cboVLowerDiameter.Text != "無し" ) {
						m_Rbf.SlabLowerPitch[1] = Convert.ToSingle (txtVLowerPitch.Text);
						m_Rbf.SlabLowerStart[1] = Convert.ToSingle (txtVLowerStart.Text);
					}

					// Only MaxLength mode updates the vertical shape and length defaults.
					if ( rdoVMaxLength.Checked ) {
						m_Rbf.SlabLeftShape[1] = cboVLeftShape.Text;
						m_Rbf.SlabRightShape[1] = cboVRightShape.Text;
						m_Rbf.SlabLeftLength[1] = Convert.ToSingle (txtVLeftLength.Text);
						m_Rbf.SlabRightLength[1] = Convert.ToSingle (txtVRightLength.Text);
						m_Rbf.SlabJointLength[1] = Convert.ToSingle (txtVJointLength.Text);
						if ( cboVLowerDiameter.Text != "無し") {
							m_Rbf.SlabLowerLeftShape[1] = cboVLowerLeftShape.Text;
							m_Rbf.SlabLowerRightShape[1] = cboVLowerRightShape.Text;
							m_Rbf.SlabLowerLeftLength[1] = Convert.ToSingle (txtVLowerLeftLength.Text);
							m_Rbf.SlabLowerRightLength[1] = Convert.ToSingle (txtVLowerRightLength.Text);
							m_Rbf.SlabLowerJointLength[1] = Convert.ToSingle (txtVLowerJointLength.Text);
						}
					}
				}

				// Returns the edited clone, not m_Source, so the object originally passed in is
				// left as it was by this getter.
				return m_Object;
			}

			set {
				// m_Source keeps the caller's object as passed, while all loading, and later
				// saving, act on the clone.
				m_Source =  value;
				m_Object = value.Clone ();
				// Enum.Parse throws if Tag is null or not a SlabTypeEnum name. The getter always
				// writes a valid name there, so a saved object loads back.
				m_SlabType = (SlabTypeEnum)Enum.Parse (typeof(SlabTypeEnum), m_Object.Tag);

				// Every control is cleared first, so sections skipped for this slab type, and
				// lower or mode-specific fields left unfilled below, show blanks rather than
				// values from the previous object. A SelectedIndex of -1 clears a combo's
				// selection.
				txtThickness.Text = String.Empty;
				txtLevel.Text = String.Empty;
				txtMaxLength.Text = String.Empty;
				txtMinLength.Text = String.Empty;
				cboHDiameter.SelectedIndex = -1;
				cboHLowerDiameter.SelectedIndex = -1;
				txtHPitch.Text = String.Empty;
				txtHLowerPitch.Text = String.Empty;
				txtHStart.Text = String.Empty;
				txtHLowerStart.Text = String.Empty;
				txtHRemain.Text = String.Empty;
				txtHSpare.Text = String.Empty;
				chkHChidori.Checked = false;
				txtHSlabTable.Text = String.Empty;
				cboHLeftShape.SelectedIndex = -1;
				cboHLowerLeftShape.SelectedIndex = -1;
				cboHRightShape.SelectedIndex = -1;
				cboHLowerRightShape.SelectedIndex = -1;
				txtHLeftLength.Text = String.Empty;
				txtHLowerLeftLength.Text = String.Empty;
				txtHRightLength.Text = String.Empty;
				txtHLowerRightLength.Text = String.Empty;
				txtHJointLength.Text = String.Empty;
				txtHLowerJointLength.Text = String.Empty;

				cboVDiameter.SelectedIndex = -1;
				cboVLowerDiameter.SelectedIndex = -1;
				txtVPitch.Text = String.Empty;
				txtVLowerPitch.Text = String.Empty;
				txtVStart.Text = String.Empty;
				txtVLowerStart.Text = String.Empty;
				txtVRemain.Text = String.Empty;
				txtVSpare.Text = String.Empty;
				chkVChidori.Checked = false;
				txtVSlabTable.Text = String.Empty;
				cboVLeftShape.SelectedIndex = -1;
				cboVLowerLeftShape.SelectedIndex = -1;
				cboVRightShape.SelectedIndex = -1;
				cboVLowerRightShape.SelectedIndex = -1;
				txtVLeftLength.Text = String.Empty;
				txtVLowerLeftLength.Text = String.Empty;
				txtVRightLength.Text = String.Empty;
				txtVLowerRightLength.Text = String.Empty;
				txtVJointLength.Text = String.Empty;
				txtVLowerJointLength.Text = String.Empty;

				// Each field takes the Info value when the key exists and otherwise the m_Rbf
				// default. For example, an object with no "Level" key shows m_Rbf.SlabLevel, which
				// the last getter call set from txtLevel.
				if ( m_Object.Info.ContainsKey ("Thickness") ) txtThickness.Text = m_Object.Info["Thickness"].ToString ();
				else txtThickness.Text = m_Rbf.SlabThickness.ToString ();
				if ( m_Object.Info.ContainsKey ("Level") ) txtLevel.Text = m_Object.Info["Level"].ToString ();
				else txtLevel.Text = m_Rbf.SlabLevel.ToString ();
				if ( m_Object.Info.ContainsKey ("MaxLength") ) txtMaxLength.Text = m_Object.Info["MaxLength"].ToString ();
				else txtMaxLength.Text = m_Rbf.SlabMaxLength.ToString ();
				if ( m_Object.Info.ContainsKey ("MinLength") ) txtMinLength.Text = m_Object.Info["MinLength"].ToString ();
				else txtMinLength.Text = m_Rbf.SlabMinLength.ToString ();

				// Horizontal fields are filled only for Both or Horizontal; otherwise they stay
				// cleared.
				if ( m_SlabType == SlabTypeEnum.Both || m_SlabType == SlabTypeEnum.Horizontal ) {
					if ( m_Object.Info.ContainsKey ("HDiameter") ) cboHDiameter.Text = m_Object.Info["HDiameter"].ToString ();
					else cboHDiameter.Text = m_Rbf.SlabDiameter[0];
					if ( m_Object.Info.ContainsKey ("HPitch") ) txtHPitch.Text = m_Object.Info["HPitch"].ToString ();
					else txtHPitch.Text = m_Rbf.SlabPitch[0].ToString ();
					if ( m_Object.Info.ContainsKey ("HStart") ) txtHStart.Text = m_Object.Info["HStart"].ToString ();
					else txtHStart.Text = m_Rbf.SlabStart[0].ToString();
					if ( m_Object.Info.ContainsKey ("HEnd") ) txtHRemain.Text = m_Object.Info["HEnd"].ToString ();
					else txtHRemain.Text = m_Rbf.SlabRemain[0].ToString ();
					if ( m_Object.Info.ContainsKey ("HSpare") ) txtHSpare.Text = m_Object.Info["HSpare"].ToString ();
					else txtHSpare.Text = m_Rbf.SlabSpare[0].ToString ();
					// Checked exactly when the key is present, whatever its stored value.
					chkHChidori.Checked = m_Object.Info.ContainsKey ("HChidori");
					// The lower diameter is loaded before the test below, because that test reads
					// the combo's text to decide whether lower pitch and start are filled.
					if ( m_Object.Info.ContainsKey ("HLowerDiameter") ) cboHLowerDiameter.Text = m_Object.Info["HLowerDiameter"].ToString ();
					else cboHLowerDiameter.Text = m_Rbf.SlabLowerDiameter[0];
					// With "無し", lower pitch and start stay blank from the clearing above.
					if ( cboHLowerDiameter.Text != "無し" ) {
						if ( m_Object.Info.ContainsKey ("HLowerPitch") ) txtHLowerPitch.Text = m_Object.Info["HLowerPitch"].ToString ();
						else txtHLowerPitch.Text = m_Rbf.SlabLowerPitch[0].ToString ();
						if ( m_Object.Info.ContainsKey ("HLowerStart") ) txtHLowerStart.Text = m_Object.Info["HLowerStart"].ToString ();
						else txtHLowerStart.Text = m_Rbf.SlabLowerStart[0].ToString ();
					}

					// With no HAssign key, the stored default assignment is loaded.
					if ( !m_Object.Info.ContainsKey ("HAssign") ) m_Object.Info.Set ("HAssign", m_Rbf.SlabAssign[0]);
					// The setter writes the default HAssign into the clone's Info, so even an
					// untouched object read back through the getter carries an assignment.
					if ( m_Object.Info.ContainsKey ("HAssign") ) {
						// Only the exact text "Table" selects table mode; any other value selects
						// MaxLength.
						if ( m_Object.Info["HAssign"].ToString ()  == "Table" ) {
							rdoHSlabTable.Checked = true;
							// The table name has no m_Rbf fallback, so it stays blank when HTable
							// is absent.
							if ( m_Object.Info.ContainsKey ("HTable") ) {
								txtHSlabTable.Text = m_Object.Info["HTable"].ToString ();
							}
						}
						else {
							// In MaxLength mode the end shapes and lengths load with m_Rbf
							// fallbacks; in table mode they stay blank.
							rdoHMaxLength.Checked = true;
							if ( m_Object.Info.ContainsKey ("HLeftShape") ) cboHLeftShape.Text = m_Object.Info["HLeftShape"].ToString ();
							else cboHLeftShape.Text = m_Rbf.SlabLeftShape[0];
							if ( m_Object.Info.ContainsKey ("HRightShape") ) cboHRightShape.Text = m_Object.Info["HRightShape"].ToString ();
							else cboHRightShape.Text = m_Rbf.SlabRightShape[0];
							if ( m_Object.Info.ContainsKey ("HLeftLength") ) txtHLeftLength.Text = m_Object.Info["HLeftLength"].ToString ();
							else txtHLeftLength.Text = m_Rbf.SlabLeftLength[0].ToString ();
							if ( m_Object.Info.ContainsKey ("HRightLength") ) txtHRightLength.Text = m_Object.Info["HRightLength"].ToString ();
							else txtHRightLength.Text = m_Rbf.SlabRightLength[0].ToString ();
							if ( m_Object.Info.ContainsKey ("HJointLength") ) txtHJointLength.Text = m_Object.Info["HJointLength"].ToString ();
							else txtHJointLength.Text = m_Rbf.SlabJointLength[0].ToString ();
							// Lower end shapes and lengths load only when a lower diameter is
							// chosen.
							if ( cboHLowerDiameter.Text != "無し" ) {
								if ( m_Object.Info.ContainsKey ("HLowerLeftShape") ) cboHLowerLeftShape.Text = m_Object.Info["HLowerLeftShape"].ToString ();
								else cboHLowerLeftShape.Text = m_Rbf.SlabLowerLeftShape[0];
								if ( m_Object.Info.ContainsKey ("HLowerRightShape") ) cboHLowerRightShape.Text = m_Object.Info["HLowerRightShape"].ToString ();
								else cboHLowerRightShape.Text = m_Rbf.SlabLowerRightShape[0];
								if ( m_Object.Info.ContainsKey ("HLowerLeftLength") ) txtHLowerLeftLength.Text = m_Object.Info["HLowerLeftLength"].ToString ();
								else txtHLowerLeftLength.Text = m_Rbf.SlabLowerLeftLength[0].ToString ();
								if ( m_Object.Info.ContainsKey ("HLowerRightLength") ) txtHLowerRightLength.Text = m_Object.Info["HLowerRightLength"].ToString ();
								else txtHLowerRightLength.Text = m_Rbf.SlabLowerRightLength[0].ToString ();
								if ( m_Object.Info.ContainsKey ("HLowerJointLength") ) txtHLowerJointLength.Text = m_Object.Info["HLowerJointLength"].ToString ();
								else txtHLowerJointLength.Text = m_Rbf.SlabLowerJointLength[0].ToString ();
							}
						}
					}
				}

				// Mirror of the horizontal load with V keys and index 1 defaults, for Both or
				// Vertical.
				if ( m_SlabType == SlabTypeEnum.Both || m_SlabType == SlabTypeEnum.Vertical ) {
					if ( m_Object.Info.ContainsKey ("VDiameter") ) cboVDiameter.Text = m_Object.Info["VDiameter"].ToString ();
					else cboVDiameter.Text = m_Rbf.SlabDiameter[1];
					if ( m_Object.Info.ContainsKey ("VPitch") ) txtVPitch.Text = m_Object.Info["VPitch"].ToString ();
					else txtVPitch.Text = m_Rbf.SlabPitch[1].ToString ();
					if ( m_Object.Info.ContainsKey ("VStart") ) txtVStart.Text = m_Object.Info["VStart"].ToString ();
					else txtVStart.Text = m_Rbf.SlabStart[1].ToString();
					if ( m_Object.Info.ContainsKey ("VEnd") ) txtVRemain.Text = m_Object.Info["VEnd"].ToString ();
					else txtVRemain.Text = m_Rbf.SlabRemain[1].ToString ();
					if ( m_Object.Info.ContainsKey ("VSpare") ) txtVSpare.Text = m_Object.Info["VSpare"].ToString ();
					else txtVSpare.Text = m_Rbf.SlabSpare[1].ToString ();
					// Presence-only, as with HChidori.
					chkVChidori.Checked = m_Object.Info.ContainsKey ("VChidori");
					// Must precede the "無し" test on the combo text just below.
					if ( m_Object.Info.ContainsKey ("VLowerDiameter") ) cboVLowerDiameter.Text = m_Object.Info["VLowerDiameter"].ToString ();
					else cboVLowerDiameter.Text = m_Rbf.SlabLowerDiameter[1];
					if ( cboVLowerDiameter.Text != "無し" ) {
						if ( m_Object.Info.ContainsKey ("VLowerPitch") ) txtVLowerPitch.Text = m_Object.Info["VLowerPitch"].ToString ();
						else txtVLowerPitch.Text = m_Rbf.SlabLowerPitch[1].ToString ();
						if ( m_Object.Info.ContainsKey ("VLowerStart") ) txtVLowerStart.Text = m_Object.Info["VLowerStart"].ToString ();
						else txtVLowerStart.Text = m_Rbf.SlabLowerStart[1].ToString ();
					}

					// With no VAssign key, the stored default assignment is loaded.
					if ( !m_Object.Info.ContainsKey ("VAssign") ) m_Object.Info.Set ("VAssign", m_Rbf.SlabAssign[1]);
					if ( m_Object.Info.ContainsKey ("VAssign") ) {
						// Anything other than "Table" loads as MaxLength.
						if ( m_Object.Info["VAssign"].ToString ()  == "Table" ) {
							rdoVSlabTable.Checked = true;
							// No fallback for the table name; it stays blank when VTable is
							// missing.
							if ( m_Object.Info.ContainsKey ("VTable") ) {
								txtVSlabTable.Text = m_Object.Info["VTable"].ToString ();
							}
						}
						else {
							rdoVMaxLength.Checked = true;
							if ( m_Object.Info.ContainsKey ("VLeftShape") ) cboVLeftShape.Text = m_Object.Info["VLeftShape"].ToString ();
							else cboVLeftShape.Text = m_Rbf.SlabLeftShape[1];
							if ( m_Object.Info.ContainsKey ("VRightShape") ) cboVRightShape.Text = m_Object.Info["VRightShape"].ToString ();
							else cboVRightShape.Text = m_Rbf.SlabRightShape[1];
							if ( m_Object.Info.ContainsKey ("VLeftLength") ) txtVLeftLength.Text = m_Object.Info["VLeftLength"].ToString ();
							else txtVLeftLength.Text = m_Rbf.SlabLeftLength[1].ToString ();
							if ( m_Object.Info.ContainsKey ("VRightLength") ) txtVRightLength.Text = m_Object.Info["VRightLength"].ToString ();
							else txtVRightLength.Text = m_Rbf.SlabRightLength[1].ToString ();
							if ( m_Object.Info.ContainsKey ("VJointLength") ) txtVJointLength.Text = m_Object.Info["VJointLength"].ToString ();
							else txtVJointLength.Text = m_Rbf.SlabJointLength[1].ToString ();
							// Lower end fields only with a lower layer.
							if ( cboVLowerDiameter.Text != "無し" ) {
								if ( m_Object.Info.ContainsKey ("VLowerLeftShape") ) cboVLowerLeftShape.Text = m_Object.Info["VLowerLeftShape"].ToString ();
								else cboVLowerLeftShape.Text = m_Rbf.SlabLowerLeftShape[1];
								if ( m_Object.Info.ContainsKey ("VLowerRightShape") ) cboVLowerRightShape.Text = m_Object.Info["VLowerRightShape"].ToString ();
								else cboVLowerRightShape.Text = m_Rbf.SlabLowerRightShape[1];
								if ( m_Object.Info.ContainsKey ("VLowerLeftLength") ) txtVLowerLeftLength.Text = m_Object.Info["VLowerLeftLength"].ToString ();
								else txtVLowerLeftLength.Text = m_Rbf.SlabLowerLeftLength[1].ToString ();
								if ( m_Object.Info.ContainsKey ("VLowerRightLength") ) txtVLowerRightLength.Text = m_Object.Info["VLowerRightLength"].ToString ();
								else txtVLowerRightLength.Text = m_Rbf.SlabLowerRightLength[1].ToString ();
								if ( m_Object.Info.ContainsKey ("VLowerJointLength") ) txtVLowerJointLength.Text = m_Object.Info["VLowerJointLength"].ToString ();
								else txtVLowerJointLength.Text = m_Rbf.SlabLowerJointLength[1].ToString ();
							}
						}
					}
				}

				// For Both, this block and the next both run and agree on the group and link
				// states. For Horizontal, the vertical group and both copy links are disabled.
				if ( m_SlabType == SlabTypeEnum.Horizontal || m_SlabType == SlabTypeEnum.Both ) {
					grpHorizontal.Enabled = true;
					grpVertical.Enabled = m_SlabType == SlabTypeEnum.Both;
					lnkCopyToVertical.Enabled = m_SlabType == SlabTypeEnum.Both;
					lnkCopyToHorizontal.Enabled = m_SlabType == SlabTypeEnum.Both;
					// Lower pitch and start are editable only with a lower diameter other than
					// "無し".
					txtHLowerPitch.Enabled = cboHLowerDiameter.Text != "無し";
					txtHLowerStart.Enabled = cboHLowerDiameter.Text != "無し";
					// Chidori is locked in table mode, in step with the getter dropping HChidori
					// there.
					chkHChidori.Enabled = !rdoHSlabTable.Checked;
					txtHSlabTable.Enabled = rdoHSlabTable.Checked;
					btnHSlabTable.Enabled = rdoHSlabTable.Checked;
					cboHLeftShape.Enabled = rdoHMaxLength.Checked;
					cboHRightShape.Enabled = rdoHMaxLength.Checked;
					txtHLeftLength.Enabled = rdoHMaxLength.Checked;
					txtHRightLength.Enabled = rdoHMaxLength.Checked;
					txtHJointLength.Enabled = rdoHMaxLength.Checked;
					// Lower end fields need both MaxLength mode and a lower layer, for example
					// enabled for MaxLength with a lower diameter chosen and disabled if either
					// condition fails.
					cboHLowerLeftShape.Enabled = rdoHMaxLength.Checked && cboHLowerDiameter.Text != "無し";
					cboHLowerRightShape.Enabled = rdoHMaxLength.Checked && cboHLowerDiameter.Text != "無し";
					txtHLowerLeftLength.Enabled = rdoHMaxLength.Checked && cboHLowerDiameter.Text != "無し";
					txtHLowerRightLength.Enabled = rdoHMaxLength.Checked && cboHLowerDiameter.Text != "無し";
					txtHLowerJointLength.Enabled = rdoHMaxLength.Checked && cboHLowerDiameter.Text != "無し";
				}

				// For Vertical, the horizontal group and both copy links are disabled; the V
				// controls follow the same rules as H.
				if ( m_SlabType == SlabTypeEnum.Vertical || m_SlabType == SlabTypeEnum.Both ) {
					grpHorizontal.Enabled = m_SlabType == SlabTypeEnum.Both;
					grpVertical.Enabled = true;
					lnkCopyToVertical.Enabled = m_SlabType == SlabTypeEnum.Both;
					lnkCopyToHorizontal.Enabled = m_SlabType == SlabTypeEnum.Both;
					txtVLowerPitch.Enabled = cboVLowerDiameter.Text != "無し";
					txtVLowerStart.Enabled = cboVLowerDiameter.Text != "無し";
					chkVChidori.Enabled = !rdoVSlabTable.Checked;
					txtVSlabTable.Enabled = rdoVSlabTable.Checked;
					btnVSlabTable.Enabled = rdoVSlabTable.Checked;
					cboVLeftShape.Enabled = rdoVMaxLength.Checked;
					cboVRightShape.Enabled = rdoVMaxLength.Checked;
					txtVLeftLength.Enabled = rdoVMaxLength.Checked;
					txtVRightLength.Enabled = rdoVMaxLength.Checked;
					txtVJointLength.Enabled = rdoVMaxLength.Checked;
					cboVLowerLeftShape.Enabled = rdoVMaxLength.Checked && cboVLowerDiameter.Text != "無し";
					cboVLowerRightShape.Enabled = rdoVMaxLength.Checked && cboVLowerDiameter.Text != "無し";
					txtVLowerLeftLength.Enabled = rdoVMaxLength.Checked && cboVLowerDiameter.Text != "無し";
					txtVLowerRightLength.Enabled = rdoVMaxLength.Checked && cboVLowerDiameter.Text != "無し";
					txtVLowerJointLength.Enabled = rdoVMaxLength.Checked && cboVLowerDiameter.Text != "無し";
				}

				// Set last, after every control assignment above, so the freshly loaded object
				// counts as unchanged.
				m_Changed = false;
			}
		}
	}
}

/*
 * Validates the slab area dialog's input before it is accepted. Check reads each text box and
 * combo box, marks each invalid control on the error provider err with a Japanese message, and
 * returns false if any rule failed. The thickness, level and length limits are always checked. The
 * horizontal and vertical bar groups are checked only when m_SlabType selects them, and inside
 * each group the lower-layer fields are checked only when the lower diameter combo is past its
 * first item. When a group's slab table option is on, its shape and length fields are skipped and
 * a settings file built from m_Rbf is checked on disk instead.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace RebarFactory
{
    /// <summary>
    /// スラブエリアダイアログ
    /// </summary>
    public partial class frmSlabArea : Form
    {
        //----------------------------------------------------------------------
        #region [メソッド]
        
        //----------------------------------------------------------------------
        // [機　能] 入力チェック
        // [引　数] なし
        // [戻り値] 入力チェック結果(True:正常、False:異常)
        //----------------------------------------------------------------------
        public bool Check()
        {
            // Starts true and is only ever set to false. No check returns early, so one call marks
            // every invalid field at once and the caller gets a single verdict. Rbf.ClearErrIcon
            // is given err and the form before any check runs. Nothing below ever clears an error,
            // so removing icons left by an earlier call rests on that call.
            bool blnRet = true;

            //--------------------------------------------------------------
            //エラープロバイダを初期化
            //--------------------------------------------------------------
            Rbf.ClearErrIcon(err, this);

            //--------------------------------------------------------------
            //画面の入力内容をチェック
            //--------------------------------------------------------------
            //スラブ厚
            if (Information.IsNumeric(txtThickness.Text))
            {
                // Information.IsNumeric guards this conversion, so Convert.ToSingle is only
                // reached for text the Visual Basic check accepts as a number. Blank text goes to
                // the else branch.
                float fltThickness = Convert.ToSingle(txtThickness.Text);
                // Thickness must be strictly positive: 0 and negatives fail, while a value such as
                // 0.5 passes.
                if (fltThickness <= 0)
                {
                    blnRet = false;
                    err.SetError(txtThickness, "0より大きい数値を入力して下さい。");
                }
            }
            else
            {
                // Non-numeric text gets the same message as a non-positive number, so the user
                // sees one rule for both cases.
                blnRet = false;
                err.SetError(txtThickness, "0より大きい数値を入力して下さい。");
            }
            //スラブ天端
            if (Information.IsNumeric(txtLevel.Text) == false)
            {
                // The top level only has to be numeric. Unlike the other measurements it has no
                // sign check, so a value such as -150 passes.
                blnRet = false;
                err.SetError(txtLevel, "数値を入力して下さい。");
            }
            //最大長さ
            if (Information.IsNumeric(txtMaxLength.Text))
            {
                // Maximum length follows the same strictly positive rule as thickness.
                float fltMaxLength = Convert.ToSingle(txtMaxLength.Text);
                if (fltMaxLength <= 0)
                {
                    blnRet = false;
                    err.SetError(txtMaxLength, "0より大きい数値を入力して下さい。");
                }
            }
            else
            {
                blnRet = false;
                err.SetError(txtMaxLength, "0より大きい数値を入力して下さい。");
            }
            //最小長さ
            if (Information.IsNumeric(txtMinLength.Text))
            {
                // Minimum length is also strictly positive before it is compared with the maximum.
                float fltMinLength = Convert.ToSingle(txtMinLength.Text);
                if (fltMinLength <= 0)
                {
                    blnRet = false;
                    err.SetError(txtMinLength, "0より大きい数値を入力して下さい。");
                }
                else
                {
                    // The comparison runs only when the minimum passed its own check and the
                    // maximum text is numeric. A non-numeric maximum therefore reports only its
                    // own error, not the ordering one.
                    if (Information.IsNumeric(txtMaxLength.Text))
                    {
                        float fltMaxLength = Convert.ToSingle(txtMaxLength.Text);
                        // Equal values also fail: a maximum of 1000 and a minimum of 1000 flag
                        // both boxes. SetError replaces a control's earlier message. So with a
                        // maximum of 0 and a minimum of 500, the maximum first gets the
                        // positive-value message and then has it replaced here by the ordering
                        // message.
                        if (fltMinLength >= fltMaxLength)
                        {
                            blnRet = false;
                            // Both boxes are marked, since changing either one can restore the
                            // order.
                            err.SetError(txtMaxLength, "最大長さ > 最小長さとなるように数値を入力して下さい。");
                            err.SetError(txtMinLength, "最大長さ > 最小長さとなるように数値を入力して下さい。");
                        }
                    }
                }
            }
            else
            {
                blnRet = false;
                err.SetError(txtMinLength, "0より大きい数値を入力して下さい。");
            }
            
            //水平方向
            if ((m_SlabType == SlabTypeEnum.Both) || (m_SlabType == SlabTypeEnum.Horizontal))
            {
                //上段鉄筋径
                if (cboHDiameter.SelectedIndex == -1)
                {
                    // Reached when nothing is selected in the upper diameter combo (SelectedIndex
                    // -1). No other rule looks at this combo.
                    blnRet = false;
                    err.SetError(cboHDiameter, "選択して下さい。");
                }

                //下段鉄筋径
                if (cboHLowerDiameter.SelectedIndex == -1)
                {
                    // The lower diameter needs a selection too, even though its first item later
                    // turns the lower-layer checks off. Index -1 is an error here, while index 0
                    // is accepted.
                    blnRet = false;
                    err.SetError(cboHLowerDiameter, "選択して下さい。");
                }

                //上段ピッチ
                Match m;
                // The Match declared just above is used only by the spare count pattern further
                // down. Pitch must be strictly greater than zero, while start, remain, lengths and
                // joints below allow zero.
                if (Information.IsNumeric(txtHPitch.Text))
                {
                    float fltHPitch = Convert.ToSingle(txtHPitch.Text);
                    if (fltHPitch <= 0)
                    {
                        blnRet = false;
                        err.SetError(txtHPitch, "0より大きい数値を入力して下さい。");
                    }
                }
                else
                {
                    blnRet = false;
                    err.SetError(txtHPitch, "0より大きい数値を入力して下さい。");
                }

                //上段起点
                if (Information.IsNumeric(txtHStart.Text))
                {
                    // Start may be zero: 0 passes and -1 fails.
                    float fltHStart = Convert.ToSingle(txtHStart.Text);
                    if (fltHStart < 0)
                    {
                        blnRet = false;
                        err.SetError(txtHStart, "0以上の数値を入力して下さい。");
                    }
                }
                else
                {
                    blnRet = false;
                    err.SetError(txtHStart, "0以上の数値を入力して下さい。");
                }

                // Lower pitch and start are checked only for a lower diameter index of 1 or more.
                // At index 0, or at -1 (already flagged above), these boxes are not read, so
                // whatever text they hold does not affect the result.
                if (cboHLowerDiameter.SelectedIndex > 0)
                {
                    //下段ピッチ
                    if (Information.IsNumeric(txtHLowerPitch.Text))
                    {
                        float fltHLowerPitch = Convert.ToSingle(txtHLowerPitch.Text);
                        if (fltHLowerPitch <= 0)
                        {
                            blnRet = false;
                            err.SetError(txtHLowerPitch, "0より大きい数値を入力して下さい。");
                        }
                    }
                    else
                    {
                        blnRet = false;
                        err.SetError(txtHLowerPitch, "0より大きい数値を入力して下さい。");
                    }

                    //下段起点
                    if (Information.IsNumeric(txtHLowerStart.Text))
                    {
                        float fltHLowerStart = Convert.ToSingle(txtHLowerStart.Text);
                        if (fltHLowerStart < 0)
                        {
                            blnRet = false;
                            err.SetError(txtHLowerStart, "0以上の数値を入力して下さい。");
                        }
                    }
                    else
                    {
                        blnRet = false;
                        err.SetError(txtHLowerStart, "0以上の数値を入力して下さい。");
                    }
                }

                //上段残り
                if (Information.IsNumeric(txtHRemain.Text))
                {
                    // Remain has the same zero-or-more rule as start.
                    float fltHRemain = Convert.ToSingle(txtHRemain.Text);
                    if (fltHRemain < 0)
                    {
                        blnRet = false;
                        err.SetError(txtHRemain, "0以上の数値を入力して下さい。");
                    }
                }
                else
                {
                    blnRet = false;
                    err.SetError(txtHRemain, "0以上の数値を入力して下さい。");
                }

                //上段帯筋
                m = Regex.Match(txtHSpare.Text, @"^[0-9]{1,2}$");
                // The pattern needs one or two ASCII digits and nothing else. It accepts 0 to 99,
                // including a leading zero such as 05, and rejects empty text, 100, -1, 1.5 and
                // text with spaces. No numeric conversion is done.
                if (!m.Success)
                {
                    blnRet = false;
                    err.SetError(txtHSpare, "0～99の整数を入力して下さい。");
                }

                // With the slab table option chosen, the shape combos, lengths and joints of this
                // direction are not validated; only the table reference is.
                if (rdoHSlabTable.Checked == true)
                {
                    //スラブテーブル参照
                    if (txtHSlabTable.Text != string.Empty)
                    {
                        //設定ファイルの存在チェック
                        string strFileName = m_Rbf.CurrentJobFolder + @"\" + m_Rbf.SettingFile + ".Setting.xml";

                        // The path joins m_Rbf.CurrentJobFolder and m_Rbf.SettingFile with a
                        // backslash and adds the .Setting.xml suffix. The text of txtHSlabTable is
                        // only tested for being non-empty and is not part of the path.
                        if (File.Exists(strFileName))
                        {
                            //スラブテーブルが存在するかチェック
                            if (m_Rbf.ExistSlabTable(strFileName) == false)
                            {
                                // The file exists, but m_Rbf.ExistSlabTable returned false for it.
                                // All three table errors go on the browse button, not on the text
                                // box.
                                blnRet = false;
                                err.SetError(btnHSlabTable, "ｽﾗﾌﾞﾃｰﾌﾞﾙが見つかりません。");
                            }
                        }
                        else
                        {
                            // A missing file is reported with a message that points the user to
                            // the job information instead of to this dialog.
                            blnRet = false;
                            err.SetError(btnHSlabTable, "物件情報で設定ﾌｧｲﾙが指定されていません。");
                        }
                    }
                    else
                    {
                        // An empty table text box is rejected before any file access takes place.
                        blnRet = false;
                        err.SetError(btnHSlabTable, "設定ﾌｧｲﾙを指定して下さい。");
                    }
                }
                else
                {
                    //タイプ
                    if (cboHLeftShape.SelectedIndex == -1)
                    {
                        // Both end shape combos need a selection whenever the slab table option is
                        // off.
                        blnRet = false;
                        err.SetError(cboHLeftShape, "選択して下さい。");
                    }
                    if (cboHRightShape.SelectedIndex == -1)
                    {
                        blnRet = false;
                        err.SetError(cboHRightShape, "選択して下さい。");
                    }

                    //左長さ
                    if (Information.IsNumeric(txtHLeftLength.Text))
                    {
                        // Left length, right length and joint allow zero; only negative or
                        // non-numeric text fails.
                        float fltHLeftLength = Convert.ToSingle(txtHLeftLength.Text);
                        if (fltHLeftLength < 0)
                        {
                            blnRet = false;
                            err.SetError(txtHLeftLength, "0以上の数値を入力して下さい。");
                        }
                    }
                    else
                    {
                        blnRet = false;
                        err.SetError(txtHLeftLength, "0以上の数値を入力して下さい。");
                    }

                    //右長さ
                    if (Information.IsNumeric(txtHRightLength.Text))
                    {
                        float fltHRightLength = Convert.ToSingle(txtHRightLength.Text);
                        if (fltHRightLength < 0)
                        {
                            blnRet = false;
                            err.SetError(txtHRightLength, "0以上の数値を入力して下さい。");
                        }
                    }
                    else
                    {
                        blnRet = false;
                        err.SetError(txtHRightLength, "0以上の数値を入力して下さい。");
                    }

                    //継手
                    if (Information.IsNumeric(txtHJointLength.Text))
                    {
                        float fltHJointLength = Convert.ToSingle(txtHJointLength.Text);
                        if (fltHJointLength < 0)
                        {
                            blnRet = false;
                            err.SetError(txtHJointLength, "0以上の数値を入力して下さい。");
                        }
                    }
                    else
                    {
                        blnRet = false;
                        err.SetError(txtHJointLength, "0以上の数値を入力して下さい。");
                    }

                    // Uses the same gate as the lower pitch check. Lower shapes, lengths and joint
                    // are validated only when the lower diameter index is above 0 and the slab
                    // table option is off.
                    if (cboHLowerDiameter.SelectedIndex > 0)
                    {
                        //タイプ
                        if (cboHLowerLeftShape.SelectedIndex == -1)
                        {
                            blnRet = false;
                            err.SetError(cboHLowerLeftShape, "選択して下さい。");
                        }
                        if (cboHLowerRightShape.SelectedIndex == -1)
                        {
                            blnRet = false;
                            err.SetError(cboHLowerRightShape, "選択して下さい。");
                        }

                        //左長さ
                        if (Information.IsNumeric(txtHLowerLeftLength.Text))
                        {
                            float fltHLowerLeftLength = Convert.ToSingle(txtHLowerLeftLength.Text);
                            if (fltHLowerLeftLength < 0)
                            {
                                blnRet = false;
                                err.SetError(txtHLowerLeftLength, "0以上の数値を入力して下さい。");
                            }
                        }
                        else
                        {
                            blnRet = false;
                            err.SetError(txtHLowerLeftLength, "0以上の数値を入力して下さい。");
                        }

                        //右長さ
                        if (Information.IsNumeric(txtHLowerRightLength.Text))
                        {
                            float fltHLowerRightLength = Convert.ToSingle(txtHLowerRightLength.Text);
                            if (fltHLowerRightLength < 0)
                            {
                                blnRet = false;
                                err.SetError(txtHLowerRightLength, "0以上の数値を入力して下さい。");
                            }
                        }
                        else
                        {
                            blnRet = false;
                            err.SetError(txtHLowerRightLength, "0以上の数値を入力して下さい。");
                        }

                        //継手
                        if (Information.IsNumeric(txtHLowerJointLength.Text))
                        {
                            float fltHLowerJointLength = Convert.ToSingle(txtHLowerJointLength.Text);
                            if (fltHLowerJointLength < 0)
                            {
                                blnRet = false;
                                err.SetError(txtHLowerJointLength, "0以上の数値を入力して下さい。");
                            }
                        }
                        else
                        {
                            blnRet = false;
                            err.SetError(txtHLowerJointLength, "0以上の数値を入力して下さい。");
                        }
                    }
                }
            }

            //垂直方向
            if ((m_SlabType == SlabTypeEnum.Both) || (m_SlabType == SlabTypeEnum.Vertical))
            {
                //上段鉄筋径
                if (cboVDiameter.SelectedIndex == -1)
                {
                    // The vertical group repeats the horizontal rules control for control, with
                    // the same thresholds and messages. The two groups stay alike only if both are
                    // edited together.
                    blnRet = false;
                    err.SetError(cboVDiameter, "選択して下さい。");
                }

                //下段鉄筋径
                if (cboVLowerDiameter.SelectedIndex == -1)
                {
                    blnRet = false;
                    err.SetError(cboVLowerDiameter, "選択して下さい。");
                }

                //上段ピッチ
                Match m;
                // Declaring Match m again is legal, because the two declarations sit in separate
                // if blocks that never share a scope.
                if (Information.IsNumeric(txtVPitch.Text))
                {
                    float fltVPitch = Convert.ToSingle(txtVPitch.Text);
                    if (fltVPitch <= 0)
                    {
                        blnRet = false;
                        err.SetError(txtVPitch, "0より大きい数値を入力して下さい。");
                    }
                }
                else
                {
                    blnRet = false;
                    err.SetError(txtVPitch, "0より大きい数値を入力して下さい。");
                }

                //上段起点
                if (Information.IsNumeric(txtVStart.Text))
                {
                    // Vertical start, like horizontal start, passes at 0 and fails below it.
                    float fltVStart = Convert.ToSingle(txtVStart.Text);
                    if (fltVStart < 0)
                    {
                        blnRet = false;
                        err.SetError(txtVStart, "0以上の数値を入力して下さい。");
                    }
                }
                else
                {
                    blnRet = false;
                    err.SetError(txtVStart, "0以上の数値を入力して下さい。");
                }

                // Same gate as in the horizontal group: lower pitch and start are read only when
                // the lower diameter index is 1 or more.
                if (cboVLowerDiameter.SelectedIndex > 0)
                {
                    //下段ピッチ
                    if (Information.IsNumeric(txtVLowerPitch.Text))
                    {
                        float fltVLowerPitch = Convert.ToSingle(txtVLowerPitch.Text);
                        if (fltVLowerPitch <= 0)
                        {
                            blnRet = false;
                            err.SetError(txtVLowerPitch, "0より大きい数値を入力して下さい。");
                        }
                    }
                    else
                    {
                        blnRet = false;
                        err.SetError(txtVLowerPitch, "0より大きい数値を入力して下さい。");
                    }

                    //下段起点
                    if (Information.IsNumeric(txtVLowerStart.Text))
                    {
                        float fltVLowerStart = Convert.ToSingle(txtVLowerStart.Text);
                        if (fltVLowerStart < 0)
                        {
                            blnRet = false;
                            err.SetError(txtVLowerStart, "0以上の数値を入力して下さい。");
                        }
                    }
                    else
                    {
                        blnRet = false;
                        err.SetError(txtVLowerStart, "0以上の数値を入力して下さい。");
                    }
                }

                //上段残り
                if (Information.IsNumeric(txtVRemain.Text))
                {
                    float fltVRemain = Convert.ToSingle(txtVRemain.Text);
                    if (fltVRemain < 0)
                    {
                        blnRet = false;
                        err.SetError(txtVRemain, "0以上の数値を入力して下さい。");
                    }
                }
                else
                {
                    blnRet = false;
                    err.SetError(txtVRemain, "0以上の数値を入力して下さい。");
                }

                //上段帯筋
                m = Regex.Match(txtVSpare.Text, @"^[0-9]{1,2}$");
                // Same one-or-two-digit pattern as the horizontal spare count, so 0 to 99 pass and
                // 100 fails.
                if (!m.Success)
                {
                    blnRet = false;
                    err.SetError(txtVSpare, "0～99の整数を入力して下さい。");
                }

                // Both directions build the same settings path and test the same table. With
                // m_SlabType Both and both table options on, the file is checked twice, and a
                // failure marks both browse buttons.
                if (rdoVSlabTable.Checked == true)
                {
                    //スラブテーブル
                    if (txtVSlabTable.Text != string.Empty)
                    {
                        //設定ファイルの存在チェック
                        string strFileName = m_Rbf.CurrentJobFolder + @"\" + m_Rbf.SettingFile + ".Setting.xml";

                        // The existence test comes first, so ExistSlabTable is only called for a
                        // path that File.Exists reports as present.
                        if (File.Exists(strFileName))
                        {
                            //スラブテーブルが存在するかチェック
                            if (m_Rbf.ExistSlabTable(strFileName) == false)
                            {
                                blnRet = false;
                                err.SetError(btnVSlabTable, "ｽﾗﾌﾞﾃｰﾌﾞﾙが見つかりません。");
                            }
                        }
                        else
                        {
                            blnRet = false;
                            err.SetError(btnVSlabTable, "物件情報で設定ﾌｧｲﾙが指定されていません。");
                        }
                    }
                    else
                    {
                        blnRet = false;
                        err.SetError(btnVSlabTable, "設定ﾌｧｲﾙを指定して下さい。");
                    }
                }
                else
                {
                    //タイプ
                    if (cboVLeftShape.SelectedIndex == -1)
                    {
                        blnRet = false;
                        err.SetError(cboVLeftShape, "選択して下さい。");
                    }
                    if (cboVRightShape.SelectedIndex == -1)
                    {
                        blnRet = false;
                        err.SetError(cboVRightShape, "選択して下さい。");
                    }

                    //上左長さ
                    if (Information.IsNumeric(txtVLeftLength.Text))
                    {
                        // Vertical upper lengths and joint allow zero, as in the horizontal group.
                        float fltVLeftLength = Convert.ToSingle(txtVLeftLength.Text);
                        if (fltVLeftLength < 0)
                        {
                            blnRet = false;
                            err.SetError(txtVLeftLength, "0以上の数値を入力して下さい。");
                        }
                    }
                    else
                    {
                        blnRet = false;
                        err.SetError(txtVLeftLength, "0以上の数値を入力して下さい。");
                    }

                    //上右長さ
                    if (Information.IsNumeric(txtVRightLength.Text))
                    {
                        float fltVRightLength = Convert.ToSingle(txtVRightLength.Text);
                        if (fltVRightLength < 0)
                        {
                            blnRet = false;
                            err.SetError(txtVRightLength, "0以上の数値を入力して下さい。");
                        }
                    }
                    else
                    {
                        blnRet = false;
                        err.SetError(txtVRightLength, "0以上の数値を入力して下さい。");
                    }

                    //上継手
                    if (Information.IsNumeric(txtVJointLength.Text))
                    {
                        float fltVJointLength = Convert.ToSingle(txtVJointLength.Text);
                        if (fltVJointLength < 0)
                        {
                            blnRet = false;
                            err.SetError(txtVJointLength, "0以上の数値を入力して下さい。");
                        }
                    }
                    else
                    {
                        blnRet = false;
                        err.SetError(txtVJointLength, "0以上の数値を入力して下さい。");
                    }

                    // Lower vertical shapes and lengths are validated only when the vertical lower
                    // diameter index is above 0.
                    if (cboVLowerDiameter.SelectedIndex > 0)
                    {
                        //タイプ
                        if (cboVLowerLeftShape.SelectedIndex == -1)
                        {
                            blnRet = false;
                            err.SetError(cboVLowerLeftShape, "選択して下さい。");
                        }
                        if (cboVLowerRightShape.SelectedIndex == -1)
                        {
                            blnRet = false;
                            err.SetError(cboVLowerRightShape, "選択して下さい。");
                        }

                        //下左長さ
                        if (Information.IsNumeric(txtVLowerLeftLength.Text))
                        {
                            float fltVLowerLeftLength = Convert.ToSingle(txtVLowerLeftLength.Text);
                            if (fltVLowerLeftLength < 0)
                            {
                                blnRet = false;
                                err.SetError(txtVLowerLeftLength, "0以上の数値を入力して下さい。");
                            }
                        }
                        else
                        {
                            blnRet = false;
                            err.SetError(txtVLowerLeftLength, "0以上の数値を入力して下さい。");
                        }

                        //下右長さ
                        if (Information.IsNumeric(txtVLowerRightLength.Text))
                        {
                            float fltVLowerRightLength = Convert.ToSingle(txtVLowerRightLength.Text);
                            if (fltVLowerRightLength < 0)
                            {
                                blnRet = false;
                                err.SetError(txtVLowerRightLength, "0以上の数値を入力して下さい。");
                            }
                        }
                        else
                        {
                            blnRet = false;
                            err.SetError(txtVLowerRightLength, "0以上の数値を入力して下さい。");
                        }

                        //下継手
                        if (Information.IsNumeric(txtVLowerJointLength.Text))
                        {
                            float fltVLowerJointLength = Convert.ToSingle(txtVLowerJointLength.Text);
                            if (fltVLowerJointLength < 0)
                            {
                                blnRet = false;
                                err.SetError(txtVLowerJointLength, "0以上の数値を入力して下さい。");
                            }
                        }
                        else
                        {
                            blnRet = false;
                            err.SetError(txtVLowerJointLength, "0以上の数値を入力して下さい。");
                        }
                    }
                }
            }

            // False if any rule above failed. The error icons stay set on the form after this
            // returns, so the user can see which fields to correct.
            return blnRet;
        }

        /// <summary>
        /// Managed components are released only when called with disposing true. base.Dispose
        /// always runs, so the Form base class does its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components can be null when the form has no designer-created components, hence the
            // null test before disposing it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //----------------------------------------------------------------------
        #endregion

    }
}

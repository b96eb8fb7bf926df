/*
 * Each test builds a throwaway job folder holding a section-A footing file and a setting file,
 * draws beam units on an empty DrawingPanel, and runs Joint.Assign with every bar kind switched
 * on. It then reads back the BeamJoint points that are left at the places where units meet. Job
 * must run before Unit and Assign, because the folder and setting name it puts on the Rbf are what
 * the Rbf carries into Joint. The assertions check the JointParts, JointDetail, JointType, Symbol
 * and colour written on each point.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using RebarFactory;
using SYRALIO;
using Xunit;

namespace RebarFactory.Tests
{
    /// <summary>
    /// 割付>継手筋 (M49) through Joint as mnuAssignJoint_Click drives it, on riser units of section
    /// "A" (one upper and one lower D13 main bar) in a temp job with the shipped Default.Setting.xml
    /// (D13: lap 520, anchor 455).
    /// </summary>
    public class JointTests
    {
        private static string Shipped(string name)
        {
            // Resolves against the test assembly's folder rather than the current directory, so
            // copied files such as Default.Setting.xml are found wherever the runner starts.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        /// <summary>
        /// A random folder name keeps tests apart. A null setting means the shipped file's text is
        /// written unchanged. The returned panel starts empty and receives the units.
        /// </summary>
        private static (Rbf, DrawingPanel) Job(string setting = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), "joint_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            DrawingPanel sec = new DrawingPanel();
            // The two bars sit 500 apart in the section, one on each main-bar layer, and both
            // carry Diameter D13, the size behind the leading 13 of every expected part.
            foreach (var (y, layer) in new[] { (-50f, "UpperMainBar"), (-550f, "LowerMainBar") })
            {
                PointObject bar = new PointObject(new PointF(0f, y), "", PointShapeEnum.Circle, new SizeF(13f, 13f), Color.Black, 1f, DashStyle.Solid, layer);
                bar.Info["Diameter"] = "D13";
                sec.Points.Add(bar);
            }
            sec.Save(Rbf.GetFootingFile(folder, "A"));
            // The file is named Default.Setting.xml to match SettingFile = "Default" set below.
            File.WriteAllText(Path.Combine(folder, "Default.Setting.xml"), setting ?? File.ReadAllText(Shipped("Default.Setting.xml")));
            Rbf rbf = new Rbf();
            rbf.CurrentJobFolder = folder;
            rbf.SettingFile = "Default";
            return (rbf, new DrawingPanel());
        }

        /// <summary>
        /// Every unit is a Beam-layer line named "A-1000". Its level is stored as text in
        /// FootingTopLevel and defaults to 0, so two units only differ in level when a test passes
        /// one, for example 100 against 0.
        /// </summary>
        private static LineObject Unit(DrawingPanel dp, float x1, float y1, float x2, float y2, float level = 0f)
        {
            LineObject lo = new LineObject(new PointF(x1, y1), new PointF(x2, y2), "A-1000", Color.Black, 1f, DashStyle.Solid, "Beam");
            lo.Info["FootingTopLevel"] = level.ToString();
            dp.Lines.Add(lo);
            return lo;
        }

        private static void Assign(Rbf rbf, DrawingPanel dp)
        {
            using (Joint jn = new Joint(rbf, dp))
            using (frmWaiting w = new frmWaiting())
            {
                jn.UpperMainBar = true;
                jn.LowerMainBar = true;
                jn.MidBar = true;
                jn.TransmitBar = true;
                // With a limit of 50, a level step of 30 still gives a straight splice while a
                // step of 100 gives a cranked special joint, as the level test shows.
                jn.MaxDistanceUsingSJ = 50f;
                jn.Assign(w);
            }
        }

        private static PointObject At(DrawingPanel dp, float x, float y)
        {
            // Returns null when no joint point lies there, which is how free ends are checked.
            return dp.Points.Search(new[] { "BeamJoint" }, new PointF(x, y));
        }

        [Fact]
        public void TwoCrossingUnitsGetOneTeeJointWithAnchoredCornerBars()
        {
            var (rbf, dp) = Job();
            Unit(dp, 0, 0, 3000, 0);
            // The second unit starts on the middle of the first and runs upward, so they meet
            // once, at (1500,0).
            Unit(dp, 1500, 0, 1500, 2000);
            Assign(rbf, dp);

            PointObject p = Assert.Single(dp.Points.SearchByLayer(new[] { "BeamJoint" }).ToArray());
            Assert.Equal(new PointF(1500, 0), p.Point);
            // The count of 4 is the sum of the two rows in JointDetail, 2 for the upper and 2 for
            // the lower outer main bar, each lapping 520 and anchoring 455.
            Assert.Equal("13C-520x455,4", p.Info["JointParts"]);
            Assert.Equal("13C-520x455,2,主筋_外(上)|13C-520x455,2,主筋_外(下)", p.Info["JointDetail"]);
            Assert.Equal("TBottom", p.Info["JointType"]);
            Assert.Equal("T1", p.Info["Symbol"]);
            Assert.Equal(Rbf.ColorJoint, p.Color);
            // Both units sit at level 0, so there is no step and the joint is not special.
            Assert.False(p.Info.ContainsKey("IsSpecial"));
        }

        [Fact]
        public void EndsGetNothing_CornersAndStraightsTheirBars_CrossAndThreeBothAxes()
        {
            var (rbf, dp) = Job();
            // An L at (0,0), a straight joint at (3000,0), a three-way at (3000,2000) above a
            // cross at (6000,0) with free ends around it.
            Unit(dp, 0, 0, 3000, 0);
            Unit(dp, 0, 0, 0, 2000);
            Unit(dp, 3000, 0, 6000, 0);
            Unit(dp, 6000, 0, 9000, 0);
            Unit(dp, 6000, -2000, 6000, 0);
            Unit(dp, 6000, 0, 6000, 2000);
            Unit(dp, 1000, 2000, 3000, 2000);
            Unit(dp, 3000, 2000, 5000, 2000);
            Unit(dp, 3000, 2000, 3000, 4000);
            Assign(rbf, dp);

            // Only the four meeting places get points: the corner, the straight joint, the cross
            // and the three-way. The free ends, such as (9000,0) and (0,2000), get nothing.
            Assert.Equal(4, dp.Points.SearchByLayer(new[] { "BeamJoint" }).Count);
            Assert.Null(At(dp, 9000, 0));
            Assert.Null(At(dp, 0, 2000));

            PointObject corner = At(dp, 0, 0);
            Assert.Equal(("13C-520x520,2", "Corner", "C1"), (corner.Info["JointParts"], corner.Info["JointType"], corner.Info["Symbol"]));
            PointObject straight = At(dp, 3000, 0);
            // 1040 is twice the 520 lap of D13.
            Assert.Equal(("13S-1040,2", "Straight", "S1"), (straight.Info["JointParts"], straight.Info["JointType"], straight.Info["Symbol"]));
            PointObject cross = At(dp, 6000, 0);
            // The cross carries a straight splice on each axis, 2 bars per axis, giving 4.
            Assert.Equal(("13S-1040,4", "Cross", "S1"), (cross.Info["JointParts"], cross.Info["JointType"], cross.Info["Symbol"]));
            PointObject three = At(dp, 3000, 2000);
            // At the three-way the horizontal run continues as a straight splice, while the unit
            // rising from it is anchored like the leg of a T.
            Assert.Equal(("13S-1040,2|13C-520x455,2", "ThreeBottom", "C5"), (three.Info["JointParts"], three.Info["JointType"], three.Info["Symbol"]));
        }

        [Fact]
        public void SettingTablesGiveMarksAndLengths_LevelStepCranksIntoSpecialJoints()
        {
            // Corner laps become straight splices, D13 laps 600, and the web bar has no row.
            string setting = File.ReadAllText(Shipped("Default.Setting.xml"))
                .Replace("<F_Joint>Corner</F_Joint>\r\n    <F_Bar>UpperMainBar</F_Bar>\r\n    <F_Mark>C</F_Mark>", "<F_Joint>Corner</F_Joint>\r\n    <F_Bar>UpperMainBar</F_Bar>\r\n    <F_Mark>S</F_Mark>")
                .Replace("<F_Joint>Corner</F_Joint>\n    <F_Bar>UpperMainBar</F_Bar>\n    <F_Mark>C</F_Mark>", "<F_Joint>Corner</F_Joint>\n    <F_Bar>UpperMainBar</F_Bar>\n    <F_Mark>S</F_Mark>")
                .Replace("<F_Length>520</F_Length>", "<F_Length>600</F_Length>");
            var (rbf, dp) = Job(setting);
            Unit(dp, 0, 0, 3000, 0);
            // The rising unit sits at level 100 against 0, a step of 100 at the corner.
            Unit(dp, 0, 0, 0, 2000, 100f);
            Unit(dp, 3000, 0, 6000, 0, 30f);
            Assign(rbf, dp);

            // A step of 100 > 50 cranks the corner's lower C into OA; the upper row now says S,
            // which the step turns into HA. The straight joint's step of 30 keeps SJ.
            PointObject corner = At(dp, 0, 0);
            // Read as lap 600, step 100, lap 600, with one bar of each kind for the upper and the
            // lower row.
            Assert.Equal("13HA-600x100x600,1|13OA-600x100x600,1", corner.Info["JointParts"]);
            Assert.True((bool)corner.Info["IsSpecial"]);
            Assert.Equal(Color.Red, corner.Color);
            // A step of 30 stays within the limit of 50, so the straight joint is 2 × 600 = 1200
            // with no crank.
            Assert.Equal("13S-1200,2", At(dp, 3000, 0).Info["JointParts"]);
        }

        [Fact]
        public void LockedPointStaysAsItIs()
        {
            var (rbf, dp) = Job();
            Unit(dp, 0, 0, 3000, 0);
            Unit(dp, 3000, 0, 6000, 0);
            // The point sits exactly on the straight joint that Assign would create, but with its
            // own text, shape and parts.
            PointObject locked = new PointObject(new PointF(3000, 0), "7", PointShapeEnum.Ring, new SizeF(200, 200), Color.Lime, 2f, DashStyle.Solid, "BeamJoint");
            locked.Info["JointParts"] = "13S-900,1";
            locked.Locked = true;
            dp.Points.Add(locked);
            Assign(rbf, dp);

            // Assign neither replaces the locked point nor adds a second one beside it.
            Assert.Same(locked, Assert.Single(dp.Points.SearchByLayer(new[] { "BeamJoint" }).ToArray()));
            Assert.Equal("13S-900,1", locked.Info["JointParts"]);
        }
    }
}

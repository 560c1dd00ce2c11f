using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
namespace VuMeterLibrary
{
    using Microsoft.VisualBasic;
    /// <summary>
    /// A correctly drawn progress bar
    /// </summary>
    public class VuMeterProgressBar : Control
    {
        /// <summary>
        /// Public event handler 
        /// </summary>
        public TriggerLevelHandler pubTriggerLevelHandler = null;
        private Brush prvTriggerPointBrush = new SolidBrush(Color.White);
        /// <summary>
        /// Static, so the text brush is shared by every instance. The marker brush is per instance.
        /// </summary>
        private static Brush prvTriggerTextBrush = new SolidBrush(Color.Black);
        private Brush prvFirstBrushColored, prvSecondBrushColored, prvThirdBrushColored,
            prvFirstBrushGray, prvSecondBrushGray, prvThirdBrushGray;
        private Color prvFirstBrushColor, prvSecondBrushColor, prvThirdBrushColor,
            prvFirstBrushGrayColor, prvSecondBrushGrayColor, prvThirdBrushGrayColor;
        private Brush prvFirstBrush, prvSecondBrush, prvThirdBrush;
        /// <summary>
        /// Public default constructor 
        /// </summary>
        public VuMeterProgressBar()
        {
            // First brush color initialization
            prvFirstBrushColor = Color.Lime;
            prvSecondBrushColor = Color.Yellow;
            prvThirdBrushColor = Color.Red;
            // The gray shades darken from the first zone to the third, so the zones stay
            // distinguishable without colour.
            prvFirstBrushGrayColor = Color.FromArgb(210, 210, 210);
            prvSecondBrushGrayColor = Color.FromArgb(195, 195, 195);
            prvThirdBrushGrayColor = Color.FromArgb(180, 180, 180);
            prvFirstBrushColored = new SolidBrush(prvFirstBrushColor);
            prvSecondBrushColored = new SolidBrush(prvSecondBrushColor);
            prvThirdBrushColored = new SolidBrush(prvThirdBrushColor);
            prvFirstBrushGray = new SolidBrush(prvFirstBrushGrayColor);
            prvSecondBrushGray = new SolidBrush(prvSecondBrushGrayColor);
            prvThirdBrushGray = new SolidBrush(prvThirdBrushGrayColor);
            // Starts with the gray brushes because prvColoured is initially false.
            prvFirstBrush = prvFirstBrushGray;
            prvSecondBrush = prvSecondBrushGray;
            prvThirdBrush = prvThirdBrushGray;
            // Runs after the brushes are set up. It turns on double buffering and hooks the mouse
            // handlers.
            InitializeComponent();
        }
        /// <summary>
        /// Public method called by the user to set the first brush colour
        /// </summary>
        /// <param name="parFirstBrushColor">
        /// A <see cref="Color"/>
        /// </param>
        public void pubSetFirstBrushColor(Color parFirstBrushColor)
        {
            // Equal colours are ignored to avoid creating a brush and repainting for nothing.
            if (prvFirstBrushColor != parFirstBrushColor)
            {
                prvFirstBrushColor = parFirstBrushColor;
                prvFirstBrushColored.Dispose();
                prvFirstBrushColored = new SolidBrush(prvFirstBrushColor);
                // The new brush goes into use only if coloured mode is on. Otherwise it waits
                // until pubSetColoured switches modes.
                if (prvColoured) prvFirstBrush = prvFirstBrushColored;
                // Repaints are skipped while the control has no size.
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Public method called by the user to set the second brush colour
        /// </summary>
        /// <param name="parSecondBrushColor">
        /// A <see cref="Color"/>
        /// </param>
        public void pubSetSecondBrushColor(Color parSecondBrushColor)
        {
            if (prvSecondBrushColor != parSecondBrushColor)
            {
                prvSecondBrushColor = parSecondBrushColor;
                prvSecondBrushColored.Dispose();
                prvSecondBrushColored = new SolidBrush(prvSecondBrushColor);
                if (prvColoured) prvSecondBrush = prvSecondBrushColored;
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Public method called by the user to set the third brush colour
        /// </summary>
        /// <param name="parThirdBrushColor">
        /// A <see cref="Color"/>
        /// </param>
        public void pubSetThirdBrushColor(Color parThirdBrushColor)
        {
            if (prvThirdBrushColor != parThirdBrushColor)
            {
                prvThirdBrushColor = parThirdBrushColor;
                prvThirdBrushColored.Dispose();
                prvThirdBrushColored = new SolidBrush(prvThirdBrushColor);
                if (prvColoured) prvThirdBrush = prvThirdBrushColored;
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Public method called by the user to set the first brush gray colour
        /// </summary>
        /// <param name="parFirstBrushGrayColor">
        /// A <see cref="Color"/>
        /// </param>
        public void pubSetFirstBrushGrayColor(Color parFirstBrushGrayColor)
        {
            if (prvFirstBrushGrayColor != parFirstBrushGrayColor)
            {
                prvFirstBrushGrayColor = parFirstBrushGrayColor;
                prvFirstBrushGray.Dispose();
                prvFirstBrushGray = new SolidBrush(prvFirstBrushGrayColor);
                // The gray brush goes into use only while coloured mode is off.
                if (!prvColoured) prvFirstBrush = prvFirstBrushGray;
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Public method called by the user to set the second brush gray colour
        /// </summary>
        /// <param name="parSecondBrushGrayColor">
        /// A <see cref="Color"/>
        /// </param>
        public void pubSetSecondBrushGrayColor(Color parSecondBrushGrayColor)
        {
            if (prvSecondBrushGrayColor != parSecondBrushGrayColor)
            {
                prvSecondBrushGrayColor = parSecondBrushGrayColor;
                prvSecondBrushGray.Dispose();
                prvSecondBrushGray = new SolidBrush(prvSecondBrushGrayColor);
                if (!prvColoured) prvSecondBrush = prvSecondBrushGray;
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Public method called by the user to set the third brush gray colour
        /// </summary>
        /// <param name="parThirdBrushGrayColor">
        /// A <see cref="Color"/>
        /// </param>
        public void pubSetThirdBrushGrayColor(Color parThirdBrushGrayColor)
        {
            if (prvThirdBrushGrayColor != parThirdBrushGrayColor)
            {
                prvThirdBrushGrayColor = parThirdBrushGrayColor;
                prvThirdBrushGray.Dispose();
                prvThirdBrushGray = new SolidBrush(prvThirdBrushGrayColor);
                if (!prvColoured) prvThirdBrush = prvThirdBrushGray;
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Public method called by the user to set the trigger pointy colour
        /// </summary>
        /// <param name="parTriggerPointyColor">
        /// A <see cref="Color"/>
        /// </param>
        public void pubSetTriggerPointyColor(Color parTriggerPointyColor)
        {
            // No equality check here, so every call replaces the brush and repaints.
            prvTriggerPointBrush.Dispose();
            prvTriggerPointBrush = new SolidBrush(parTriggerPointyColor);
            if (Width != 0 && Height != 0) Invalidate();
        }
        /// <summary>
        /// Public method to get the variable prvTopFreeSpace
        /// </summary>
        /// <returns>
        /// A <see cref="System.Int32"/>
        /// </returns>
        public int pubGetTopFreeSpace()
        {
            return prvTopFreeSpace;
        }
        /// <summary>
        /// Public method called by the user to set the minimum level of the vu meter.
        /// </summary>
        /// <param name="parVuLevelMin">
        /// Minimum level of the vu meter as <see cref="System.Single"/>
        /// </param>
        public void pubSetVuLevelMin(float parVuLevelMin)
        {
            if (prvVuLevelMin != parVuLevelMin)
            {
                prvVuLevelMin = parVuLevelMin;
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Public method called by the user to set the range of the vu meter.
        /// </summary>
        /// <param name="parVuLevelRange">
        /// Range of the vu meter as <see cref="System.Single"/>
        /// </param>
        public void pubSetVuLevelRange(float parVuLevelRange)
        {
            if (prvVuLevelRange != parVuLevelRange)
            {
                prvVuLevelRange = parVuLevelRange;
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Public method called by the user to set the green vu level.
        /// </summary>
        /// <param name="parGreenVuLevel">
        /// Green level of the vu meter as <see cref="System.Single"/> in percentage
        /// </param>
        public void pubSetGreenVuLevel(float parGreenVuLevel)
        {
            if (prvGreenVuLevel != parGreenVuLevel)
            {
                prvGreenVuLevel = parGreenVuLevel;
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Public method called by the user to set the yellow vu level.
        /// </summary>
        /// <param name="parYellowVuLevel">
        /// Yellow level of the vu meter as <see cref="System.Single"/> in percentage
        /// </param>
        public void pubSetYellowVuLevel(float parYellowVuLevel)
        {
            if (prvYellowVuLevel != parYellowVuLevel)
            {
                prvYellowVuLevel = parYellowVuLevel;
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Public method called by the user to set the vu level.
        /// </summary>
        /// <param name="parValue">
        /// vu meter vu level
        /// </param>
        public void pubSetValue(float parValue)
        {
            Rectangle lvRectangle;
            if (parValue != prvValue)
            {
                // With no size there is nothing to invalidate, so only the value is stored.
                if (Width != 0 && Height != 0)
                {
                    // The rectangle must be computed before prvValue is overwritten, because it
                    // spans from the old level (prvValue) to the new one (parValue).
                    lvRectangle = prvComputeVuLevelChangingRectangle(parValue);
                    prvValue = parValue;
                    Invalidate(lvRectangle);
                }
                else prvValue = parValue;
            }
        }
        /// <summary>
        /// This method retireves the coloured variable.
        /// </summary>
        /// <returns>
        /// true if the vu meter colours are accesed <see cref="System.Boolean"/>
        /// </returns>
        public bool pubGetColoured()
        {
            return prvColoured;
        }
        /// <summary>
        /// This method enables the coloured display.
        /// </summary>
        /// <param name="parColoured">
        /// true if the vu meter colours are accesed <see cref="System.Boolean"/>
        /// </param>
        public void pubSetColoured(bool parColoured)
        {
            if (parColoured != prvColoured)
            {
                prvColoured = parColoured;
                // Swaps all three active brushes together, so the zones never mix coloured and
                // gray.
                if (prvColoured)
                {
                    prvFirstBrush = prvFirstBrushColored;
                    prvSecondBrush = prvSecondBrushColored;
                    prvThirdBrush = prvThirdBrushColored;
                }
                else
                {
                    prvFirstBrush = prvFirstBrushGray;
                    prvSecondBrush = prvSecondBrushGray;
                    prvThirdBrush = prvThirdBrushGray;
                }
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Obtain the trigger point in dBm
        /// </summary>
        /// <returns>
        /// The trigger point level in dBm using the <see cref="System.Single"/> encoding
        /// </returns>
        public float pubGetTriggerLevel()
        {
            return prvTriggerLevel;
        }
        /// <summary>
        /// Set the trigger point level
        /// </summary>
        /// <param name="parTriggerLevel">
        /// The trigger point level using the <see cref="System.Single"/> encoding
        /// </param>
        public void pubSetTriggerLevel(float parTriggerLevel)
        {
            if (prvTriggerLevel != parTriggerLevel)
            {
                prvTriggerLevel = parTriggerLevel;
                // The level is stored even while the marker is hidden, but a repaint happens only
                // when it is shown.
                if (prvEnableTriggerLevel)
                {
                    // Display the new level
                    if (Width != 0 && Height != 0) Invalidate();
                }
            }
        }
        /// <summary>
        /// Get the variable prvEnableTriggerLevel
        /// </summary>
        /// <returns>
        /// true if the trigger point is shown <see cref="System.Boolean"/>
        /// </returns>
        public bool pubGetEnableTriggerLevel()
        {
            return prvEnableTriggerLevel;
        }
        /// <summary>
        /// Method to enable/disable to show the trigger point
        /// </summary>
        /// <param name="parEnableTriggerLevel">
        /// true if the trigger point can be shown <see cref="System.Boolean"/>
        /// </param>
        public void pubEnableTriggerLevel(bool parEnableTriggerLevel)
        {
            // The repaint is queued before the flag changes. It takes effect on the next paint,
            // which sees the new value.
            if (prvEnableTriggerLevel != parEnableTriggerLevel)
            {
                // Display the new level
                Invalidate();

                prvEnableTriggerLevel = parEnableTriggerLevel;
                // Hiding the marker also disables changing it and ends any drag in progress.
                if (!prvEnableTriggerLevel)
                {
                    pubEnableChangeTriggerLevel(false);
                    prvLeftButtonDown = false;
                }
            }
        }
        /// <summary>
        /// Obtain the variable prvEnableChangeTriggerLevel
        /// </summary>
        /// <returns>
        /// true if the vu meter can change the trigger point
        /// </returns>
        public bool pubGetEnableChangeTriggerLevel()
        {
            return prvEnableChangeTriggerLevel;
        }
        /// <summary>
        /// Option to enable/disable to change the trigger point
        /// </summary>
        /// <param name="parEnableChangeTriggerLevel">
        /// true if the vu meter can change the trigger point <see cref="System.Boolean"/>
        /// </param>
        public void pubEnableChangeTriggerLevel(bool parEnableChangeTriggerLevel)
        {
            // Sets the flag only. Nothing repaints until the next invalidation.
            prvEnableChangeTriggerLevel = parEnableChangeTriggerLevel;
        }
        /// <summary>
        /// Option to enable/disable the text under the trigger point
        /// </summary>
        /// <param name="parEnableTriggerLevelText">
        /// true if the vu meter shows the the text under the trigger point 
        /// <see cref="System.Boolean"/>
        /// </param>
        public void pubEnableTriggerLevelText(bool parEnableTriggerLevelText)
        {
            // Sets the flag only and does not repaint. The change shows on the next paint.
            prvEnableTriggerLevelText = parEnableTriggerLevelText;
        }
        /// <summary>
        /// Method to set the type of the bar: broken or solid
        /// </summary>
        /// <param name="parUnbrokenBar">
        /// true if the wanted bar is solid <see cref="System.Boolean"/>
        /// </param>
        public void pubSetBarType(bool parUnbrokenBar)
        {
            if (prvUnbrokenBar != parUnbrokenBar)
            {
                prvUnbrokenBar = parUnbrokenBar;
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Method updating the line path.
        /// </summary>
        /// <param name="parLinePath">
        /// The new line path <see cref="System.String"/>
        /// </param>
        public void pubSetLinePath(string parLinePath)
        {
            prvLinePath = parLinePath;
        }
        /// <summary>
        /// Standard "dispose" template generated by the IDE
        /// </summary>
        /// <param name="disposing">
        /// <see cref="System.Boolean"/>
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                foreach (Brush lvBrush in new Brush[] { prvTriggerPointBrush, prvFirstBrushColored, prvSecondBrushColored,
                    prvThirdBrushColored, prvFirstBrushGray, prvSecondBrushGray, prvThirdBrushGray })
                    lvBrush.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Method to compute and surround the vu level changing
        /// </summary>
        /// <param name="parValue">
        /// The actual vu level using the <see cref="System.Single"/> encoding
        /// </param>
        /// <returns>
        /// The surrounding rectangle 
        /// </returns>
        protected Rectangle prvComputeVuLevelChangingRectangle(float parValue)
        {
            int lvPos2 = (int)prvComputeDBmPosF(parValue);
            int lvPos1 = (int)prvComputeDBmPosF(prvValue);
            if (lvPos2 > lvPos1)
            {
                // Rising level: the left edge is rounded down and the right edge rounded up to
                // whole steps, so partly covered segments repaint too. With step 6, positions 14
                // and 20 become 12 and 24.
                lvPos1 = prvStep * (lvPos1 / prvStep);
                lvPos2 = prvStep * ((lvPos2 + prvStep - 1) / prvStep);
                return new Rectangle(lvPos1, prvTopFreeSpace, lvPos2, Height);
            }
            else
            {
                // Falling level: the same rounding with the two ends swapped, so the new, lower
                // position is rounded down and the old one rounded up.
                lvPos2 = prvStep * (lvPos2 / prvStep);
                lvPos1 = prvStep * ((lvPos1 + prvStep - 1) / prvStep);
                return new Rectangle(lvPos2, prvTopFreeSpace, lvPos1, Height);
            }
        }
        /// <summary>
        /// The main function drawing the progress bar
        /// </summary>
        /// <param name="pe">
        /// the graphic <see cref="PaintEventArgs"/>
        /// </param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics lvGraphics = pe.Graphics;
            // The green and yellow limits are fractions of the bar (0 to 1), while the value is a
            // level. This is why they go through different mappings.
            int lvGreenPos = (int)prvComputePosF(prvGreenVuLevel);
            int lvYellowPos = (int)prvComputePosF(prvYellowVuLevel);
            int lvWidth = Width - prvRightFreeSpace;
            int lvPos = (int)prvComputeDBmPosF(prvValue);
            int lvTop = prvTopFreeSpace;
            int lvStep = prvStep;
            int lvInternalStepSize = prvInternalStepSize;
            int lvVuPos;
            if (prvUnbrokenBar)
            {
                // Solid bar: each zone is filled up to the level or to its own limit, whichever is
                // smaller. The red zone is also capped at the right edge of the usable area.
                if (lvPos < lvGreenPos)
                {
                    lvGraphics.FillRectangle(prvFirstBrush, prvLeftFreeSpace,
                        lvTop, lvPos - prvLeftFreeSpace, Height);
                }
                else
                {
                    lvGraphics.FillRectangle(prvFirstBrush, prvLeftFreeSpace,
                        lvTop, lvGreenPos - prvLeftFreeSpace, Height);
                    if (lvPos <= lvYellowPos)
                    {
                        lvGraphics.FillRectangle(prvSecondBrush, lvGreenPos,
                            lvTop, lvPos - lvGreenPos, Height);
                    }
                    else
                    {
                        lvGraphics.FillRectangle(prvSecondBrush, lvGreenPos,
                            lvTop, lvYellowPos - lvGreenPos, Height);
                        if (lvPos <= lvWidth)
                        {
                            lvGraphics.FillRectangle(prvThirdBrush, lvYellowPos,
                                lvTop, lvPos - lvYellowPos, Height);
                        }
                        else
                        {
                            lvGraphics.FillRectangle(prvThirdBrush, lvYellowPos,
                                lvTop, lvWidth - lvYellowPos, Height);
                        }
                    }
                }
            }
            else
            {
                Brush lvBrush;
                // Segmented bar: each segment is lvInternalStepSize wide and a new one starts
                // every lvStep pixels. A segment is drawn only if it fits entirely below the
                // level. With the defaults (3 and 6), segments start at 3, 9, 15 and so on.
                for (lvVuPos = prvLeftFreeSpace; lvVuPos + lvInternalStepSize <= lvPos;
                    lvVuPos += lvStep)
                {
                    // The colour comes from the segment's left edge, so a segment that straddles a
                    // limit takes the colour of the zone it starts in.
                    if (lvVuPos < lvGreenPos) lvBrush = prvFirstBrush;
                    else
                    {
                        if (lvVuPos < lvYellowPos) lvBrush = prvSecondBrush;
                        else lvBrush = prvThirdBrush;
                    }
                    lvGraphics.FillRectangle(lvBrush, lvVuPos, lvTop, lvInternalStepSize, Height);
                }
            }
            // At the end, we display the trigger point
            if (prvEnableTriggerLevel && prvTriggerLevel >= prvVuLevelMin && prvTriggerLevel <=
                prvVuLevelMin + prvVuLevelRange)
            {
                RectangleF lvSlider = prvComputeSliderRect();
                // A downward triangle, base along the top of the slider rectangle and tip at its
                // bottom centre.
                PointF[] lvPoints = new PointF[] {
                    new PointF(lvSlider.Left, lvSlider.Top),
                    new PointF(lvSlider.Right, lvSlider.Top),
                    new PointF(((lvSlider.Left + lvSlider.Right) / 2), lvSlider.Bottom)};
                lvGraphics.FillPolygon(prvTriggerPointBrush, lvPoints, FillMode.Winding);
                // The value label appears only while the marker is being dragged.
                if (prvLeftButtonDown && prvEnableTriggerLevelText)
                {
                    RectangleF lvRectangleF = prvComputeMessageRect();
                    lvGraphics.FillRectangle(prvTriggerPointBrush, lvRectangleF);

                    // When changing the level is disabled, the label shows "Error" instead of the
                    // number. The level is formatted with no decimals.
                    if (prvEnableChangeTriggerLevel) lvGraphics.DrawString(prvTriggerLevel.
                        ToString("f0"), Font, prvTriggerTextBrush, lvRectangleF);
                    else lvGraphics.DrawString("Error", Font, prvTriggerTextBrush, lvRectangleF);
                }
            }
            // The base paint runs after the custom drawing.
            base.OnPaint(pe);
        }
        /// <summary>
        /// Method in order to compute the vu level
        /// </summary>
        /// <param name="parDBm">
        /// The vu level using the <see cref="System.Single"/> encoding
        /// </param>
        /// <returns>
        /// The corresponding position in the control
        /// </returns>
        private float prvComputeDBmPosF(float parDBm)
        {
            // Maps a level linearly onto the area between the left and right free spaces. With
            // width 100, min -30 and range 34, a level of -13 gives 3 + 17/34 * 94 = 50.
            float lvPos = prvLeftFreeSpace + (parDBm - prvVuLevelMin) /
                prvVuLevelRange * (Width - prvLeftFreeSpace - prvRightFreeSpace);
            // Levels below the minimum are clamped to 0, not to prvLeftFreeSpace. There is no
            // upper clamp, so levels above the range map past the right edge. A range of zero
            // gives an infinite or NaN position rather than an exception, because this is float
            // arithmetic.
            if (lvPos < 0) lvPos = 0;
            return lvPos;
        }
        /// <summary>
        /// Method in order to compute a position starting from the parameter
        /// </summary>
        /// <param name="parDBm">
        /// An input parameter using the <see cref="System.Single"/> encoding
        /// </param>
        /// <returns>
        /// The corresponding position in the control
        /// </returns>
        private float prvComputePosF(float parDBm)
        {
            // Takes a fraction of the usable width, not a level. The default 0.3 with width 100
            // gives 3 + 0.3 * 94 = 31.2, which the caller truncates to 31.
            float lvPos = prvLeftFreeSpace + parDBm *
                (Width - prvLeftFreeSpace - prvRightFreeSpace);
            if (lvPos < 0) lvPos = 0;
            return lvPos;
        }
        /// <summary>
        /// Method returning the possibility to move the trigger point in the left
        /// </summary>
        /// <param name="parPos">
        /// The default position of the trigger point <see cref="System.Single"/>
        /// </param>
        /// <param name="parPlace">
        /// The place needed to do this transformation <see cref="System.Int32"/>
        /// </param>
        /// <returns>
        /// true if the transformation is possible <see cref="System.Boolean"/>
        /// </returns>
        private bool prvIsTherePlaceInTheLeft(float parPos, int parPlace)
        {
            return parPos - parPlace >= prvLeftFreeSpace;
        }
        /// <summary>
        /// Method returning the possibility to move the trigger point in the right
        /// </summary>
        /// <param name="parPos">
        /// The default position of the trigger point <see cref="System.Single"/>
        /// </param>
        /// <param name="parPlace">
        /// The place needed to do this transformation <see cref="System.Int32"/>
        /// </param>
        /// <returns>
        /// true if the transformation is possible <see cref="System.Boolean"/>
        /// </returns>
        private bool prvIsTherePlaceInTheRight(float parPos, int parPlace)
        {
            return parPos + parPlace <= Width - prvRightFreeSpace;
        }
        /// <summary>
        /// Method in order to compute the trigger point rectangle 
        /// </summary>
        /// <returns>
        /// The corresponding <see cref="RectangleF"/>
        /// </returns>
        private RectangleF prvComputeSliderRect()
        {
            float lvPos = prvComputeDBmPosF(prvTriggerLevel);
            // The slider is centred on the trigger position. Integer division makes the half-width
            // 2 for the default width of 5.
            return new RectangleF(lvPos - prvSliderRecWidth / 2, 0, prvSliderRecWidth,
                prvSliderRecHeight);
        }
        /// <summary>
        /// Method in order to compute the big trigger point rectangle 
        /// </summary>
        /// <returns>
        /// The corresponding <see cref="RectangleF"/>
        /// </returns>
        private RectangleF prvComputeBigSliderRect()
        {
            float lvPos = prvComputeDBmPosF(prvTriggerLevel);
            // The hit area is the slider's width but the control's full height, so the marker can
            // be grabbed anywhere in its column, not only on the triangle.
            return new RectangleF(lvPos - prvSliderRecWidth / 2, 0, prvSliderRecWidth,
                Height);
        }
        /// <summary>
        /// Method to compute the message rect
        /// </summary>
        /// <returns>
        /// the message <see cref="RectangleF"/>
        /// </returns>
        private RectangleF prvComputeMessageRect()
        {
            float lvPos = prvComputeDBmPosF(prvTriggerLevel);
            int lvPlace = 40;
            int lvEmpty = 10;
            // The label is 40 px wide and goes to the left of the marker if that fits inside the
            // left free space. Otherwise it goes to the right, past the slider plus a 10 px gap.
            // If neither fits, an empty rectangle is returned and nothing visible is drawn.
            if (prvIsTherePlaceInTheLeft(lvPos, lvPlace)) lvPos -= lvPlace;
            else
            {
                if (prvIsTherePlaceInTheRight(lvPos, prvSliderRecWidth + lvEmpty))
                    lvPos += prvSliderRecWidth + lvEmpty;
                else return RectangleF.Empty;
            }
            // The label spans from below the top free space to the bottom of the control.
            return new RectangleF(lvPos, prvTopFreeSpace, lvPlace, Height - prvTopFreeSpace);

        }
        /// <summary>
        /// Method in order to verify if the trigger level is changing. If it is true, then
        /// the picture under the mouse will be magnified.
        /// </summary>
        /// <returns>
        /// true if the trigger point is changing <see cref="System.Boolean"/>
        /// </returns>
        public bool pubIsChangingTriggerLevel()
        {
            return prvLeftButtonDown;
        }
        /// <summary>
        /// Event of mouse down.
        /// </summary>
        /// <param name="sender">
        /// An <see cref="Object"/>
        /// </param>
        /// <param name="e">
        /// A <see cref="MouseEventArgs"/>
        /// </param>
        private void VuMeterProgressBar_MouseDown(object sender, MouseEventArgs e)
        {
            PointF lvPoint;
            RectangleF lvSlider;
            // Only a visible marker inside the range can start a drag.
            if (prvEnableTriggerLevel && prvTriggerLevel >= prvVuLevelMin && prvTriggerLevel <=
                prvVuLevelMin + prvVuLevelRange)
            {
                lvPoint = new PointF(e.X, e.Y);
                lvSlider = prvComputeBigSliderRect();
                if (lvSlider.Contains(lvPoint))
                {
                    // Ignores a second MouseDown while a drag is already active.
                    if (!prvLeftButtonDown)
                    {
                        prvLeftButtonDown = true;
                        // Capturing the mouse keeps MouseMove and MouseUp arriving while the
                        // pointer is outside the control.
                        Capture = true;
                        // Stores where inside the slider the pointer grabbed it, so the marker
                        // does not jump under the cursor while it moves.
                        this.prvMouseStartPos = lvPoint.X - lvSlider.X;
                        if (prvEnableTriggerLevelText)
                        {
                            // Display the message change level
                            if (Width != 0 && Height != 0) Invalidate();   
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Event of mouse up.
        /// </summary>
        /// <param name="sender">
        /// An <see cref="Object"/>
        /// </param>
        /// <param name="e">
        /// A <see cref="MouseEventArgs"/>
        /// </param>
        private void VuMeterProgressBar_MouseUp(object sender, MouseEventArgs e)
        {
            // The level is reported once, on release, not on every move.
            if (prvLeftButtonDown)
            {
                prvLeftButtonDown = false;
                Capture = false;
                // The handler is called only if one is set and changing the level is enabled.
                if (pubTriggerLevelHandler != null && prvEnableChangeTriggerLevel)
                    pubTriggerLevelHandler(prvTriggerLevel);
                // Repaints to hide the value label now that the drag has ended.
                if (Width != 0 && Height != 0) Invalidate();
            }
        }
        /// <summary>
        /// Event of mouse move
        /// </summary>
        /// <param name="sender">
        /// An <see cref="Object"/>
        /// </param>
        /// <param name="e">
        /// A <see cref="MouseEventArgs"/>
        /// </param>
        private void VuMeterProgressBar_MouseMove(object sender, MouseEventArgs e)
        {
            PointF lvPoint;
            if (prvEnableTriggerLevel)
            {
                lvPoint = new PointF(e.X, e.Y);
                if (prvLeftButtonDown && prvEnableChangeTriggerLevel)
                {
                    try
                    {
                        float lvLevel = 0;
                        // Drag mapping: the pointer's left-edge position over (Width - slider
                        // width) becomes a fraction from 0 to 1, clamped at both ends. With width
                        // 100, slider 5 and offset 2, a pointer at X 49.5 gives 47.5/95 = 0.5. At
                        // range 34 and min -30 that is a level of -13.
                        if (lvPoint.X + prvSliderRecWidth - prvMouseStartPos >= Width) // ne exceede pas la fin
                            lvLevel = 1;
                        else
                            if (lvPoint.X - prvMouseStartPos <= 0)
                                lvLevel = 0;
                            else
                                lvLevel = (lvPoint.X - prvMouseStartPos) / (Width - prvSliderRecWidth);
                        // Turns the fraction back into a level within min..min+range.
                        lvLevel = lvLevel * prvVuLevelRange + prvVuLevelMin;
                        // Going through the public setter repaints only when the level actually
                        // changes and the marker is shown.
                        pubSetTriggerLevel(lvLevel);
                    }
                    catch (Exception)
                    {
                    }
                }
                // The split cursor is set only when the pointer is over the slider. This handler
                // never restores it here while the trigger stays enabled.
                if (prvEnableChangeTriggerLevel)
                {
                    RectangleF lvSlider = prvComputeBigSliderRect();
                    if (lvSlider.Contains(lvPoint) && Cursor != Cursors.VSplit)
                        Cursor = Cursors.VSplit;
                }
                // The last pointer position is kept so Click can tell whether it landed on the
                // marker.
                prvPoint = lvPoint;
            }
            else
            {
                // With the trigger disabled, any drag state is dropped and the cursor goes back to
                // the arrow.
                prvLeftButtonDown = false;
                Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Event of click
        /// </summary>
        /// <param name="sender">
        /// An <see cref="Object"/>
        /// </param>
        /// <param name="e">
        /// A <see cref="EventArgs"/>
        /// </param>
        private void VuMeterProgressBar_Click(object sender, EventArgs e)
        {
            RectangleF lvSlider = prvComputeBigSliderRect();
            // Clicks on the marker column are treated as part of dragging and do not open the
            // folder.
            if (!lvSlider.Contains(prvPoint))
            {
                // A null path becomes empty, and quotes are removed so the path stays a single
                // quoted argument to explorer. The call does not wait for the process to finish.
                Interaction.Shell("explorer \"" + (prvLinePath ?? "").Replace("\"", "") + "\"",
                    AppWinStyle.NormalFocus, false, -1);
            }
        }
        private string prvLinePath = "";
        /// <summary>
        /// By default the bar runs from -30 to +4, and both the value and the trigger start at the
        /// minimum.
        /// </summary>
        private float prvValue = -30f,
            prvVuLevelMin = -30f, prvVuLevelRange = 34f,
            prvTriggerLevel = -30f;
        /// <summary>
        /// Green covers 0 to 30 % of the bar, yellow 30 to 70 %, and red the rest.
        /// </summary>
        private float prvGreenVuLevel = 0.3f, prvYellowVuLevel = 0.7f;
        private bool prvEnableTriggerLevel = false;
        private bool prvEnableChangeTriggerLevel = false;
        private bool prvEnableTriggerLevelText = true;
        private bool prvColoured = false;
        /// <summary>
        /// prvStep must be greater than prvInternalStepSize, or the segments touch and no gap is
        /// left between them.
        /// </summary>
        private int prvStep = 6,
            prvInternalStepSize = 3, prvTopFreeSpace = 5, prvLeftFreeSpace = 3,
            prvRightFreeSpace = 3,
            prvSliderRecWidth = 5, prvSliderRecHeight = 5;
        private bool prvUnbrokenBar = false;
        private bool prvLeftButtonDown = false;
        private float prvMouseStartPos = 0;
        private PointF prvPoint = new PointF(0, 0);
        /// <summary>
        /// Stays null unless set elsewhere, which Dispose tolerates.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Initialize the control and its mouse events.
        /// </summary>
        private void InitializeComponent()
        {
            this.DoubleBuffered = true;
            this.MouseUp += new MouseEventHandler(VuMeterProgressBar_MouseUp);
            this.MouseMove += new MouseEventHandler(VuMeterProgressBar_MouseMove);
            this.MouseDown += new MouseEventHandler(VuMeterProgressBar_MouseDown);
        }
    }
}

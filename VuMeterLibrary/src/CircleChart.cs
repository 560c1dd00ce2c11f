/*
 * Paints a pie chart of disk usage in which the whole circle stands for prtDiskSpace units.
 * Records, free and other-files sectors are laid clockwise from angle 0, each sized by its share
 * of the total. An allocated amount, also counted from angle 0, is overlaid by painting the
 * covered part of each sector with a separate allocated texture and tracing a black pie edge
 * around it. The pub setters only store values and invalidate, so drawing happens only in OnPaint,
 * which passes its Graphics to prtDrawSector through a shared field. The pen and brushes are made
 * in the constructors and released in Dispose.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace VuMeterLibrary
{
  public class CircleChart : Control
  {
    /// <summary>
    /// With these defaults the total is 100, all of it other-files space, while records, free and
    /// allocated are 0. OnPaint then reaches its innermost branch and paints one full circle with
    /// the other-space texture.
    /// </summary>
    protected int prtDiskSpace = 100;
    protected int prtOtherFilesSpace = 100;
    protected int prtFreeSpace = 0;
    protected int prtRecordsSpace = 0;
    protected int prtAllocatedSpace = 0;
    private System.ComponentModel.IContainer components = null;
    
    /// <summary>
    /// Graphics of the paint in progress. It is set at the start of OnPaint and is valid only while
    /// that call runs, so prtDrawSector may only be called from inside OnPaint.
    /// </summary>
    private Graphics prtDC;

    protected Pen prtBlackPen;
    protected TextureBrush prtFreeSpaceBrush;
    protected TextureBrush prtRecordsSpaceBrush;
    protected TextureBrush prtOtherSpaceBrush;
    protected TextureBrush prtFreeAllocatedBrush;
    protected TextureBrush prtRecordsAllocatedBrush;
    protected TextureBrush prtOtherAllocatedBrush;

    //---------------------
    // Properties
    //---------------------
    public void pubDiskSpace(int parDiskSpace) {
      prtDiskSpace = parDiskSpace;
      Invalidate();
    }
    public void pubOtherFilesSpace(int parOtherFilesSpace) {
      prtOtherFilesSpace = parOtherFilesSpace;
      Invalidate();
    }
    public void pubFreeSpace(int parFreeSpace) {
      prtFreeSpace = parFreeSpace;
      Invalidate();
    }
    public void pubRecordsSpace(int parRecordsSpace) {
      prtRecordsSpace = parRecordsSpace;
      Invalidate();
    }
    public void pubAllocatedSpace(int parAllocatedSpace) {
      prtAllocatedSpace = parAllocatedSpace;
      Invalidate();
    }
    /// <summary>
    /// Sets all five values before a single Invalidate, so one repaint follows instead of one per
    /// value.
    /// </summary>
    public void pubDiskParams(int parDiskSpace, int parOtherFilesSpace, int parFreeSpace, int parRecordsSpace, int parAllocatedSpace) {
      prtDiskSpace = parDiskSpace;
      prtOtherFilesSpace = parOtherFilesSpace;
      prtFreeSpace = parFreeSpace;
      prtRecordsSpace = parRecordsSpace;
      prtAllocatedSpace = parAllocatedSpace;
      Invalidate();
    }


    //---------------------
    // Constructors
    //---------------------
    public CircleChart() {
      this.InitializeComponent();
      prtInitializeBrushes();
    }
    /// <summary>
    /// Adding the control to the container lets the container dispose it along with its other
    /// components.
    /// </summary>
    public CircleChart(System.ComponentModel.IContainer container) {
      container.Add(this);
      this.InitializeComponent();
      prtInitializeBrushes();
    }
    
    //---------------------
    // Private methodes
    //---------------------
    protected void prtDrawSector(TextureBrush parBrush, int beg, int end)
    {
      // Converts space units to degrees. With prtDiskSpace 100, beg 25 and end 50 give a start of
      // 90 and a sweep of 180 - 90 = 90. Both angles are truncated to whole degrees before the
      // subtraction.
      beg = (int) (360 * ((float)beg / (float)prtDiskSpace));
      end = (int) (360 * ((float)end / (float)prtDiskSpace)) - beg;

      // Width - 1 and Height - 1 keep the right and bottom edges of the ellipse inside the client
      // area.
      prtDC.FillPie(parBrush, 0, 0, Width - 1, Height - 1, beg, end);
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
      prtDC = pe.Graphics;

      // Branches on where the allocated amount ends: inside records, inside free, inside other, or
      // past all three. In each branch the covered part uses an allocated brush and the rest uses
      // the plain brush. For example, with records 40 and allocated 25, records-allocated fills
      // 0..25, records fills 25..40, and free and other follow from 40 on.
      if(prtAllocatedSpace < prtRecordsSpace) {
        if(prtAllocatedSpace != 0 && prtRecordsSpace != 0) 
          prtDrawSector(prtRecordsAllocatedBrush, 0, prtAllocatedSpace);
        if(prtRecordsSpace != 0)
          prtDrawSector(prtRecordsSpaceBrush, prtAllocatedSpace, prtRecordsSpace);
        if(prtFreeSpace != 0)
          prtDrawSector(prtFreeSpaceBrush, prtRecordsSpace, prtRecordsSpace + prtFreeSpace);
        if(prtOtherFilesSpace != 0)
          prtDrawSector(prtOtherSpaceBrush, prtRecordsSpace + prtFreeSpace, prtRecordsSpace + prtFreeSpace + prtOtherFilesSpace);
        if(prtAllocatedSpace != 0)
          prtDC.DrawPie(prtBlackPen, 0, 0, Width - 1, Height - 1, 0, 360 * prtAllocatedSpace / prtDiskSpace);
      }
      else {
        // In this branch records lie wholly inside the allocated amount, so the whole records
        // sector gets the allocated texture, even when records is 0.
        prtDrawSector(prtRecordsAllocatedBrush, 0, prtRecordsSpace);
        if(prtAllocatedSpace - prtRecordsSpace < prtFreeSpace) {
          if(prtAllocatedSpace - prtRecordsSpace != 0 && prtFreeSpace != 0)
            prtDrawSector(prtFreeAllocatedBrush, prtRecordsSpace, prtAllocatedSpace);
            // These three steps are not governed by the test above; each runs on its own
            // condition.
            if(prtFreeSpace != 0)
              prtDrawSector(prtFreeSpaceBrush, prtAllocatedSpace, prtRecordsSpace + prtFreeSpace);
            if(prtOtherFilesSpace != 0)
              prtDrawSector(prtOtherSpaceBrush, prtRecordsSpace + prtFreeSpace, prtRecordsSpace + prtFreeSpace + prtOtherFilesSpace);
            if(prtAllocatedSpace != 0)
              prtDC.DrawPie(prtBlackPen, 0, 0, Width - 1, Height - 1, 0, 360 * prtAllocatedSpace / prtDiskSpace);
        }
        else {
          // Free space is wholly allocated in this branch, so its whole sector uses the
          // free-allocated texture.
          prtDrawSector(prtFreeAllocatedBrush, prtRecordsSpace, prtRecordsSpace + prtFreeSpace);

          if(prtAllocatedSpace - prtRecordsSpace - prtFreeSpace < prtOtherFilesSpace) {
            if(prtAllocatedSpace - prtRecordsSpace - prtFreeSpace != 0 && prtOtherFilesSpace != 0)
              prtDrawSector(prtOtherAllocatedBrush, prtRecordsSpace + prtFreeSpace, prtAllocatedSpace);
            if(prtOtherFilesSpace != 0)
              prtDrawSector(prtOtherSpaceBrush, prtAllocatedSpace, prtRecordsSpace + prtFreeSpace + prtOtherFilesSpace);
            if(prtAllocatedSpace != 0)
              prtDC.DrawPie(prtBlackPen, 0, 0, Width - 1, Height - 1, 0, 360 * prtAllocatedSpace / prtDiskSpace);
          }
          else {
            // Allocated covers records, free and other, so every drawn sector uses an allocated
            // texture and no outline is traced.
            prtDrawSector(prtOtherAllocatedBrush, prtRecordsSpace + prtFreeSpace, prtRecordsSpace + prtFreeSpace + prtOtherFilesSpace);
          }
        }
      }
    }

    /// <summary>
    /// Each call to a Resource1 property loads a fresh bitmap; every brush keeps its own copy of
    /// the image, so the bitmap is released once its brush is made.
    /// </summary>
    protected void prtInitializeBrushes() {
      // The pen traces the allocated outline; it and the six brushes live until Dispose.
      prtBlackPen = new Pen(Color.Black, 1);
	    Bitmap b = VuMeterLibrary.Resource1.free_allocated;
      prtFreeAllocatedBrush = new TextureBrush(b);
      b.Dispose();
      b = VuMeterLibrary.Resource1.other_allocated1;
      prtOtherAllocatedBrush = new TextureBrush(b);
      b.Dispose();
      b = VuMeterLibrary.Resource1.records_allocated;
      prtRecordsAllocatedBrush = new TextureBrush(b);
      b.Dispose();

      // Textures for the parts of each sector that the allocated amount does not cover.
      b = VuMeterLibrary.Resource1.free_;
      prtFreeSpaceBrush = new TextureBrush(b);
      b.Dispose();
      b = VuMeterLibrary.Resource1.other_;
      prtOtherSpaceBrush = new TextureBrush(b);
      b.Dispose();
      b = VuMeterLibrary.Resource1.records_;
      prtRecordsSpaceBrush = new TextureBrush(b);
      b.Dispose();
    }

    //---------------------
    // Destructor
    //---------------------
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      // The pen and brushes are created in both constructors, so they are released whenever
      // disposing is true.
      if(disposing) {
        prtBlackPen.Dispose();
        foreach(Brush brush in new Brush[] { prtFreeSpaceBrush, prtRecordsSpaceBrush, prtOtherSpaceBrush,
          prtFreeAllocatedBrush, prtRecordsAllocatedBrush, prtOtherAllocatedBrush })
          brush.Dispose();
      }
      base.Dispose(disposing);
    }

    //---------------------
    // Initialization
    //---------------------
    private void InitializeComponent() {
      DoubleBuffered = true;
      this.components = new System.ComponentModel.Container();
    }
  }
}

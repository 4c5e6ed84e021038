/*
 * Drags a line that runs from a tangent point on a picked arc or circle to the cursor. JigLine
 * asks for the circle through GetCircle, then runs Drag. Sampler stores each cursor point in
 * TempPt, and Update finds both tangent points and sets the line to run from one of them to the
 * end point. Keyword input leaves Drag, toggles Reverse or asks for the circle again, and then the
 * drag resumes with the same state. A static region holds handlers that clear two OSMODE bits.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;

namespace DalnoLio.Acad
{
  internal class LineJigger : EntityJig
  {
    Point3d TempPt;
    CircularArc3d circ;

    Point3d EndPt;
    Vector3d Normal;

    /// <summary>
    /// Selects the second of the two tangent points instead of the first.
    /// </summary>
    bool Reverse;

    public LineJigger(Line ent) : base(ent)
    {
      Normal = ent.Normal;
    }

    // asks the arc or circle the line is tangent to, then drags the line's end point (keywords: Reverse takes the other
    // tangent, TangentTo and PerpendicularTo ask the arc or circle again); true when the end point was picked
    public static bool JigLine(Line line)
    {
      Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
      LineJigger jigger = new LineJigger(line);
      if (!jigger.GetCircle(ed))
        return false;
      while (true)
      {
        PromptResult result = ed.Drag(jigger);
        // Update runs once more on the final point, so an end point on or inside the circle makes
        // the command return false.
        if (result.Status != PromptStatus.Keyword)
          return result.Status == PromptStatus.OK && jigger.Update();
        // TangentTo and PerpendicularTo both fall to the else branch and only ask for the circle
        // again.
        if (result.StringResult == "Reverse")
          jigger.Reverse = !jigger.Reverse;
        else if (!jigger.GetCircle(ed))
          return false;
      }
    }

    bool GetCircle(Editor ed)
    {
      PromptEntityOptions options = new PromptEntityOptions("\nSelect arc or circle to be tangent to: ");
      options.SetRejectMessage("\nMust be an arc or circle.");
      options.AddAllowedClass(typeof(Arc), true);
      options.AddAllowedClass(typeof(Circle), true);
      PromptEntityResult result = ed.GetEntity(options);
      if (result.Status != PromptStatus.OK)
        return false;
      using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
      {
        DBObject obj = tr.GetObject(result.ObjectId, OpenMode.ForRead);
        // An arc is used as its whole circle.
        if (obj is Arc arc)
          circ = new CircularArc3d(arc.Center, arc.Normal, arc.Radius);
        else
          circ = new CircularArc3d(((Circle)obj).Center, ((Circle)obj).Normal, ((Circle)obj).Radius);
        tr.Commit();
      }
      return true;
    }

    protected override SamplerStatus Sampler(JigPrompts prompts)
    {
      JigPromptPointOptions jigOpts = new JigPromptPointOptions("\nSelect end point:");
      jigOpts.UserInputControls = (UserInputControls.Accept3dCoordinates | UserInputControls.GovernedByUCSDetect | UserInputControls.UseBasePointElevation);
      jigOpts.Keywords.Add("Reverse");
      jigOpts.Keywords.Add("TangentTo");
      jigOpts.Keywords.Add("PerpendicularTo");

      PromptPointResult result = prompts.AcquirePoint(jigOpts);

      if (result.Status == PromptStatus.Cancel)
        return SamplerStatus.Cancel;
      else if (result.Status == PromptStatus.Keyword)
        return SamplerStatus.OK;
      else if (result.Value.Equals(TempPt))
        return SamplerStatus.NoChange;
      else
      {
        TempPt = result.Value;
        return SamplerStatus.OK;
      }
    }

    protected override bool Update()
    {
      EndPt = TempPt;

      // No tangent exists from a point on or inside the circle, and returning false leaves the
      // line as it was.
      if (circ.IsInside(EndPt) || circ.IsOn(EndPt))
      {
        return false;
      }

      double dist = EndPt.DistanceTo(circ.Center);
      // The tangent length comes from Pythagoras, because the radius at the tangent point is
      // perpendicular to the line: with r = 3 and EndPt 5 from the center, the length is 4.
      double radius = Math.Sqrt((dist * dist) - (circ.Radius * circ.Radius));

      // A circle of that length around EndPt meets the picked circle exactly at the two tangent
      // points.
      CircularArc3d TempArc = new CircularArc3d(EndPt, Normal, radius);

      var IP = TempArc.IntersectWith(circ);
      if (IP == null || IP.Length < 2)
      {
        TempArc.Dispose();
        return false;
      }
      // Which tangent point IP[0] is depends on the order IntersectWith returns; Reverse takes the
      // other one.
      if (Reverse)
      {
        (Entity as Line).StartPoint = IP[1];
      }
      else
      {
        (Entity as Line).StartPoint = IP[0];
      }
      (Entity as Line).EndPoint = EndPt;
      TempArc.Dispose();
      return true;
    }

    #region Old SnapOverride

    static bool CancelSnap;
    private static void Ed_PointMonitor1(object sender, PointMonitorEventArgs e)
    {
      // CancelSnap is set only when the override value equals 256 or 128 exactly, not when either
      // bit is combined with others.
      if ((int)e.Context.ObjectSnapOverrides == 256
        || (int)e.Context.ObjectSnapOverrides == 128)
      {
        CancelSnap = true;
      }
      else
      {
        CancelSnap = false;
      }
    }

    private static void AcApp_SystemVariableChanged(object sender, SystemVariableChangedEventArgs e)
    {
      if (e.Name.ToUpper() == "OSMODE")
      {
        // The handler is unhooked around SetSnapMode because writing OSMODE raises this same
        // event; without that, the handler would run again from inside itself.
        Application.SystemVariableChanged -= new SystemVariableChangedEventHandler(AcApp_SystemVariableChanged);
        SetSnapMode();
        Application.SystemVariableChanged += new SystemVariableChangedEventHandler(AcApp_SystemVariableChanged);
      }
    }

    private static void SetSnapMode()
    {
      // Bits 256 and 128 are removed from OSMODE only when they are set, so other bits are kept
      // and the result is written back.
      short osval = (short)Application.GetSystemVariable("OSMODE");
      if ((osval & 256) == 256)
      {
        osval = (short)(osval - 256);
      }
      if ((osval & 128) == 128)
      {
        osval = (short)(osval - 128);
      }

      Application.SetSystemVariable("OSMODE", osval);

    }

    #endregion
  }
}

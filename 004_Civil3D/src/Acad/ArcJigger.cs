/*
 * Drags an arc of fixed radius that starts tangent to a picked line, arc or circle and ends toward
 * the cursor. JigArc first asks for the tangent curve, where GetTangentTo fills ln or circ and
 * StartPt. It then asks for the radius, where SetRadius precomputes the center loci, and runs
 * Drag. Each sample stores the cursor in TempPt, and Update turns it into the arc's center and
 * angles. A keyword leaves Drag, changes the radius, the curve, Reverse or Flip on the same
 * jigger, and the drag starts again, so all state lives in fields shared across these calls.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Linq;

using Line = Autodesk.AutoCAD.DatabaseServices.Line;

namespace DalnoLio.Acad
{
  class ArcJigger : EntityJig
  {
    Point3d TempPt;

    /// <summary>
    /// Added to every angle measured in the UCS plane to turn it into an angle in the arc's own
    /// plane, whose zero direction is the arbitrary-axis X axis of Normal.
    /// </summary>
    double AngleOs;
    /// <summary>
    /// GetTangentTo sets exactly one of ln and circ and leaves the other null, and SetRadius,
    /// Update and Sampler branch on which one it is.
    /// </summary>
    Line3d ln;
    CircularArc3d circ;
    /// <summary>
    /// StartPt is where the pick landed on the tangent curve; it serves as the drag base point and
    /// ranks candidate centers, while the drawn arc starts at the tangent point found from its
    /// center.
    /// </summary>
    Point3d StartPt, EndPt, CenterPt;

    double Radius;

    Vector3d Normal;
    /// <summary>
    /// Flip, offered only while Radius exceeds the circle's radius, picks external instead of
    /// enclosing tangency; Reverse picks the other candidate center or swaps the sweep.
    /// </summary>
    bool Flip;
    bool Reverse;

    public ArcJigger(Arc ent) : base(ent)
    {
      // Put the Entity to the UCS
      ent.TransformBy(Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem);
      Normal = ent.Normal;
      Matrix3d mts = Matrix3d.PlaneToWorld(Normal);
      Vector3d normal = mts.CoordinateSystem3d.Xaxis;
      var ucs = Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem.CoordinateSystem3d;
      // The offset is 2π minus the angle of that X axis in the UCS plane, so (UCS angle + AngleOs)
      // mod 2π is the angle measured from the arc's own X axis.
      AngleOs = (Math.PI * 2) - normal.AngleOnPlane(new Plane(ucs.Origin, ucs.Xaxis, ucs.Yaxis));
    }

    /// <summary>
    /// The two lines parallel to ln at distance Radius on either side, which are the centers of all
    /// arcs of that radius tangent to ln; SetRadius rebuilds them.
    /// </summary>
    Curve3d[] lnOffsets = new Curve3d[2];

    // asks the line, arc or circle the arc starts tangent to and its radius, then drags its end point (keywords: RAdius,
    // TangentTo, REverse, Flip); true when the end point was picked
    public static bool JigArc(Arc arc)
    {
      Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
      ArcJigger jigger = new ArcJigger(arc);
      // The curve must be chosen before the radius, because SetRadius reads ln or circ.
      if (!jigger.GetTangentTo(ed) || !jigger.GetRadius(ed))
        return false;
      while (true)
      {
        PromptResult result = ed.Drag(jigger);
        // A keyword ends the drag with Keyword status; after it is handled the loop drags again
        // with the same state, and any other status ends the command.
        if (result.Status != PromptStatus.Keyword)
          return result.Status == PromptStatus.OK;
        if (result.StringResult == "RAdius" && !jigger.GetRadius(ed))
          return false;
        if (result.StringResult == "TangentTo" && !jigger.GetTangentTo(ed))
          return false;
        if (result.StringResult == "REverse")
          jigger.Reverse = !jigger.Reverse;
        if (result.StringResult == "Flip")
          jigger.Flip = !jigger.Flip;
      }
    }

    // the curve to be tangent to; the arc starts at the point picked on it
    bool GetTangentTo(Editor ed)
    {
      PromptEntityOptions options = new PromptEntityOptions("\nSelect line, arc or circle to be tangent to: ");
      options.SetRejectMessage("\nMust be a line, arc or circle.");
      options.AddAllowedClass(typeof(Line), true);
      options.AddAllowedClass(typeof(Arc), true);
      options.AddAllowedClass(typeof(Circle), true);
      PromptEntityResult result = ed.GetEntity(options);
      if (result.Status != PromptStatus.OK)
        return false;
      using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
      {
        Entity ent = (Entity)tr.GetObject(result.ObjectId, OpenMode.ForRead);
        // Both are cleared so that only the newly picked kind is set; Line3d is unbounded, so the
        // foot of the pick may lie beyond the line's ends.
        ln = null;
        circ = null;
        if (ent is Line line)
        {
          ln = new Line3d(line.StartPoint, line.EndPoint);
          StartPt = ln.GetNormalPoint(result.PickedPoint).Point;
        }
        else if (ent is Arc arc)
          circ = new CircularArc3d(arc.Center, arc.Normal, arc.Radius);
        else
          circ = new CircularArc3d(((Circle)ent).Center, ((Circle)ent).Normal, ((Circle)ent).Radius);
        if (circ != null)
          StartPt = circ.GetClosestPointTo(result.PickedPoint).Point;
        tr.Commit();
      }
      // When the curve is picked again through TangentTo, Radius is already set, so the offsets or
      // Flip are refreshed for the new curve; on the first call Radius is still 0 and GetRadius
      // follows.
      if (Radius > 0)
        SetRadius(Radius);
      return true;
    }

    bool GetRadius(Editor ed)
    {
      PromptDoubleOptions options = new PromptDoubleOptions("\nEnter radius: ");
      options.AllowNegative = false;
      options.AllowZero = false;
      // A later RAdius keyword offers the current radius as the default; zero and negative input
      // is refused, so Radius stays positive.
      if (Radius > 0)
        options.DefaultValue = Radius;
      PromptDoubleResult result = ed.GetDouble(options);
      if (result.Status != PromptStatus.OK)
        return false;
      SetRadius(result.Value);
      return true;
    }

    public void SetRadius(double rad)
    {
      Radius = rad;
      (Entity as Arc).Radius = rad;
      if (ln != null)
      {
        ln.GetTrimmedOffset(rad, Normal, OffsetCurveExtensionType.Extend)
          .CopyTo(lnOffsets, 0);
        ln.GetTrimmedOffset(-rad, Normal, OffsetCurveExtensionType.Extend)
          .CopyTo(lnOffsets, 1);
      }
      else
      {
        // Flip only applies when the arc is larger than the circle, so it is cleared once the
        // radius drops below the circle's.
        if (rad < circ.Radius)
        {
          Flip = false;
        }
      }
    }

    protected override bool Update()
    {
      EndPt = TempPt;

      double dist = double.PositiveInfinity;

      Point3d NormalPt = new Point3d();
      bool LineMove = true;

      if (ln != null)
      {
        // Farther than a diameter from the line, EndPt cannot lie on a tangent arc, so the center
        // is the foot of EndPt on the nearer offset and the arc only points toward EndPt; with R =
        // 1 and EndPt 5 above the line, the center is 1 above the line, straight below EndPt.
        if (ln.GetDistanceTo(EndPt) > 2 * Radius)
        {
          foreach (Line3d lnOffset in lnOffsets)
          {
            if (EndPt.DistanceTo(lnOffset.GetNormalPoint(EndPt).Point) < dist)
            {
              dist = EndPt.DistanceTo(lnOffset.GetNormalPoint(EndPt).Point);
              CenterPt = lnOffset.GetNormalPoint(EndPt).Point;
            }
          }
        }
        else
        {
          // Within a diameter, any center at distance Radius from EndPt puts EndPt on the arc; its
          // meetings with the offsets are the candidates, and the one nearest StartPt becomes the
          // center.
          CircularArc3d TempArc = new CircularArc3d(EndPt, Normal, Radius);
          Point3d[] IntersectPts = new Point3d[2];
          foreach (Line3d lnOffset in lnOffsets)
          {
            var pts = TempArc.IntersectWith(lnOffset);
            if (pts != null)
              pts.CopyTo(IntersectPts, 0);
          }
          dist = double.PositiveInfinity;
          foreach (Point3d ips in IntersectPts)
          {
            if (ips.DistanceTo(StartPt) < dist)
            {
              CenterPt = ips;
              dist = ips.DistanceTo(StartPt);
            }
          }
          TempArc.Dispose();
        }
        // The foot of the center on the line is the tangent point, where the arc starts.
        NormalPt = ln.GetNormalPoint(CenterPt).Point;
      }
      else
      {
        // cp is the circle point nearest EndPt, and vec points from it toward EndPt along the
        // radial line.
        Point3d cp = circ.GetClosestPointTo(EndPt).Point;
        Vector3d vec = cp.GetVectorTo(EndPt);

        // Enclosing case: the center sits R - r from the circle's center toward EndPt. With r = 2
        // and R = 5 it lies 3 out and the arc's circle reaches 8 out, so this branch holds while
        // EndPt is at least 2R - r = 8 away.
        if (Radius > circ.Radius && !Flip && EndPt.DistanceTo(circ.Center) >= (2 * Radius) - circ.Radius)
        {
          CenterPt = circ.GetClosestPointTo(EndPt).Point + (vec.GetNormal() * (Radius - (2 * circ.Radius)));
          LineMove = false;
        }
        else if (EndPt.DistanceTo(cp) >= (2 * Radius))
        {
          CenterPt = circ.GetClosestPointTo(EndPt).Point + (vec.GetNormal() * Radius);
          LineMove = false;
        }
        else
        {
          // Near the circle, EndPt must lie on the arc. TempArc holds the centers at R from EndPt,
          // TempArc0 (radius |r - R|) the centers of internally tangent arcs, and TempArc1 (radius
          // r + R) those of externally tangent ones.
          CircularArc3d TempArc = new CircularArc3d(EndPt, Normal, Radius);
          CircularArc3d TempArc0 = new CircularArc3d(circ.Center, Normal, Math.Abs(circ.Radius - Radius));
          CircularArc3d TempArc1 = new CircularArc3d(circ.Center, Normal, circ.Radius + Radius);

          Point3d[] IntersectPt = new Point3d[2];

          // A smaller arc touches from outside when EndPt is outside the circle and from inside
          // otherwise; an equal arc touches only from outside; a larger arc encloses the circle
          // unless Flip is set.
          if (Radius < circ.Radius)
          {
            Point3d cntr = circ.Center;

            if (EndPt.DistanceTo(circ.Center) > circ.Radius)
            {
              var pts = TempArc.IntersectWith(TempArc1);
              if (pts != null)
                pts.CopyTo(IntersectPt, 0);
            }
            else
            {
              var pts = TempArc.IntersectWith(TempArc0);
              if (pts != null)
                pts.CopyTo(IntersectPt, 0);
            }
          }
          else if (Radius == circ.Radius)
          {
            Point3d cntr = circ.Center;
            var pts = TempArc.IntersectWith(TempArc1);
            if (pts != null)
              pts.CopyTo(IntersectPt, 0);
          }
          else
          {
            if (Flip)
            {
              var pts = TempArc.IntersectWith(TempArc1);
              if (pts != null)
                pts.CopyTo(IntersectPt, 0);
            }
            else
            {
              var pts = TempArc.IntersectWith(TempArc0);
              if (pts != null)
                pts.CopyTo(IntersectPt, 0);
            }
          }

          TempArc.Dispose();
          TempArc0.Dispose();
          TempArc1.Dispose();

          // Candidates are ranked by counterclockwise angle about Normal, measured at the circle's
          // center from the direction toward EndPt; Reverse takes the first and otherwise the
          // second is taken.
          var IP =
            from pt in IntersectPt
            orderby circ.Center.GetVectorTo(pt).GetAngleTo(circ.Center.GetVectorTo(EndPt), Normal)
            select pt;

          if (Reverse)
          {
            CenterPt = IP.ElementAt(0);
          }
          else
          {
            CenterPt = IP.ElementAt(1);
          }
        }
        // The circle point nearest the center gives the direction of the arc's start.
        NormalPt = circ.GetClosestPointTo(CenterPt).Point;
      }

      Vector3d vec1, vec2;
      vec1 = CenterPt.GetVectorTo(NormalPt);
      // For an arc larger than the circle, the tangent point lies toward the circle's center for
      // both internal and external tangency, so the start direction is aimed there instead.
      if (ln == null && Radius > circ.Radius)
      {
        vec1 = CenterPt.GetVectorTo(circ.Center);
      }
      vec2 = CenterPt.GetVectorTo(EndPt);
      var ucs = Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem.CoordinateSystem3d;
      Plane ucsPlane = new Plane(ucs.Origin, ucs.Xaxis, ucs.Yaxis);
      // An arc runs counterclockwise from StartAngle to EndAngle; both angles are measured in the
      // UCS plane and shifted into the arc's plane by AngleOs.
      double startang = (vec1.AngleOnPlane(ucsPlane) + AngleOs) % (Math.PI * 2);
      double endang = (vec2.AngleOnPlane(ucsPlane) + AngleOs) % (Math.PI * 2);

      (Entity as Arc).Center = CenterPt;
      (Entity as Arc).StartAngle = startang;
      (Entity as Arc).EndAngle = endang;

      if (ln != null)
      {
        // Swapping start and end makes the arc sweep the other way round. For a line this is done
        // when the arc would exceed a half turn, or when it leaves the tangent point heading back
        // toward StartPt while EndPt projects nearer the tangent point than StartPt does.
        if ((Entity as Arc).Length > 0)
        {
          if ((((Entity as Arc).GetPointAtDist(0.0001).DistanceTo(StartPt) < NormalPt.DistanceTo(StartPt)
            && ln.GetNormalPoint(EndPt).Point.DistanceTo(NormalPt) < ln.GetNormalPoint(EndPt).Point.DistanceTo(StartPt)))
            || (Entity as Arc).TotalAngle > Math.PI)
          {
            (Entity as Arc).StartAngle = endang;
            (Entity as Arc).EndAngle = startang;
          }
        }
      }
      else if (LineMove == false)
      {
        // With the center placed straight on the radial line, the sweep follows Reverse, and the
        // rule is inverted when a smaller arc sits inside the circle.
        if (Radius < circ.Radius)
        {
          if (circ.IsInside(CenterPt))
          {
            if (!Reverse)
            {
              (Entity as Arc).StartAngle = endang;
              (Entity as Arc).EndAngle = startang;
            }
          }
          else
          {
            if (Reverse)
            {
              (Entity as Arc).StartAngle = endang;
              (Entity as Arc).EndAngle = startang;
            }
          }
        }
        else
        {
          if (Reverse)
          {
            (Entity as Arc).StartAngle = endang;
            (Entity as Arc).EndAngle = startang;
          }
        }
      }
      else
      {
        // In the intersection case the arc is kept to at most a half turn.
        if ((Entity as Arc).TotalAngle > Math.PI)
        {
          (Entity as Arc).StartAngle = endang;
          (Entity as Arc).EndAngle = startang;
        }
      }
      return true;
    }

    protected override SamplerStatus Sampler(JigPrompts prompts)
    {
      JigPromptPointOptions jigOpts = new JigPromptPointOptions("\nSelect end point:");
      jigOpts.UserInputControls = (UserInputControls.Accept3dCoordinates | UserInputControls.GovernedByUCSDetect | UserInputControls.UseBasePointElevation);
      jigOpts.BasePoint = StartPt;
      jigOpts.UseBasePoint = true;
      jigOpts.Keywords.Add("RAdius");
      jigOpts.Keywords.Add("TangentTo");
      // REverse and Flip apply only to circles, and Flip only while the arc is larger than the
      // circle; otherwise Flip is cleared so a stale value is not applied.
      if (ln == null)
      {
        jigOpts.Keywords.Add("REverse");
        if (Radius > circ.Radius)
        {
          jigOpts.Keywords.Add("Flip");
        }
        else
        {
          Flip = false;
        }
      }
      else
      {
        jigOpts.Cursor = CursorType.RubberBand;
      }
      PromptPointResult result = prompts.AcquirePoint(jigOpts);

      // A keyword returns OK so that Drag ends with Keyword status for JigArc to handle; an
      // unchanged point returns NoChange, which skips Update and the redraw.
      if (result.Status == PromptStatus.Cancel)
        return SamplerStatus.Cancel;
      else if (result.Status == PromptStatus.Keyword)
        return SamplerStatus.OK;
      else if (result.Value.Equals(TempPt))
        return SamplerStatus.NoChange;
      else
      {
        TempPt = result.Value;
        EndPt = result.Value;
        return SamplerStatus.OK;
      }
    }
  }
}

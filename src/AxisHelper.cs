/*
 * Works out which world axes and signs line up with the active viewport's horizontal, vertical and
 * depth directions. The constructor calls GetRefPlane right away. GetRefPlane gets the view and up
 * directions from the inverted view matrix through the ray helpers. It measures their angles to
 * world X, Y and Z with GetVectorsAngle and picks one of a fixed set of cases from those angles.
 * The chosen case fills Axis_H, Axis_V and Axis_D with 1-based world axis numbers, and Dir_H,
 * Dir_V and Dir_D with +1 or -1. GetRefPlane is public, so calling it again reads whichever
 * viewport is active at that time.
 */
using System;
using System.Collections.Generic;
using Autodesk.Max;

namespace Octopus
{
    public class AxisHelper
    {
        /// <summary>
        /// Captured once when the instance is built. The active viewport is read through ip on
        /// every ray call, so each GetRefPlane run sees the view that is current at that moment.
        /// </summary>
        private IGlobal global = GlobalInterface.Instance;
        private IInterface13 ip = GlobalInterface.Instance.COREInterface13;

        /// <summary>
        /// Defaults that the constructor's GetRefPlane overwrites. The Axis fields hold 1 for world
        /// X, 2 for Y and 3 for Z; the Dir fields hold +1 or -1.
        /// </summary>
        public int Axis_H = 1;
        public int Axis_V = 2;
        public int Axis_D = 3;
        public int Dir_H = 1;
        public int Dir_V = 1;
        public int Dir_D = 1;

        public AxisHelper()
        {
            GetRefPlane();
        }

        /// <summary>
        /// True when a and b differ by less than epsilon, in the callers' degrees.
        /// </summary>
        private bool close_enough(double a, double b, double epsilon)
        {
            // Every branch below ends in the same test, diff < epsilon. Only exactly equal inputs
            // skip it, so close_enough(5, 5, 0) is true, close_enough(9, 0, 10) is true and
            // close_enough(10, 0, 10) is false.
            double diff = Math.Abs(a - b);
        
            if (a == b) 
                return true;
            else if (a == 0 || b == 0 || diff < double.Epsilon) 
            {
                return diff < epsilon;
            }
            else
            {
                return diff < epsilon;
            }
        }

        /// <summary>
        /// Returns degrees from 0 to 180; a dot product pushed just past plus or minus 1 by
        /// rounding is clamped, so Acos doesn't return NaN.
        /// </summary>
        private double GetVectorsAngle(IDPoint3 v1, IDPoint3 v2) 
        {
            IGlobal global = GlobalInterface.Instance;

            // Normalizing first makes the dot product the cosine of the angle. For example,
            // (1,0,0) and (0,2,0) give 0, which is 90 degrees.
            IDPoint3 normalV1 = global.Normalize(v1);
            IDPoint3 normalV2 = global.Normalize(v2);
            double d = normalV1.X * normalV2.X + normalV1.Y * normalV2.Y + normalV1.Z * normalV2.Z;

            return ((180/Math.PI) * Math.Acos(Math.Max(-1.0, Math.Min(1.0, d))));
        }

        private IRay GetViewDirectionRay()
        {
            // AffineTM maps world space into the view, so its inverse holds the view's own axes
            // and position in world terms, one per row: 0 sideways, 1 up, 2 depth, 3 origin.
            IMatrix3 affineMatrix = ip.ActiveViewExp.AffineTM;
            IMatrix3 inverseAffineMatrix = global.Inverse(affineMatrix);
            // Negating row 2 gives the direction the view looks along. GetRefPlane relies on this
            // sign when it tests the angle to +Z: at most 45 degrees means looking upward, 135 or
            // more means looking downward.
            IPoint3 vectorDir = inverseAffineMatrix.GetRow(2).MultiplyBy(-1.0f);
            IPoint3 vectorOrigin = inverseAffineMatrix.GetRow(3);

            IRay rayReturn = global.Ray.Create();
            rayReturn.P = vectorOrigin;
            rayReturn.Dir = vectorDir;

            return rayReturn; 
        }

        private IRay GetUpDirectionRay()
        {
            IMatrix3 affineMatrix = ip.ActiveViewExp.AffineTM;
            IMatrix3 inverseAffineMatrix = global.Inverse(affineMatrix);
            // Row 1 is used without negation, unlike the view direction.
            IPoint3 vectorDir = inverseAffineMatrix.GetRow(1);
            IPoint3 vectorOrigin = inverseAffineMatrix.GetRow(3);

            IRay rayReturn = global.Ray.Create();
            rayReturn.P = vectorOrigin;
            rayReturn.Dir = vectorDir;

            return rayReturn; 
        }

        private IRay GetSideDirectionRay()
        {
            IMatrix3 affineMatrix = ip.ActiveViewExp.AffineTM;
            IMatrix3 inverseAffineMatrix = global.Inverse(affineMatrix);
            IPoint3 vectorDir = inverseAffineMatrix.GetRow(0);
            IPoint3 vectorOrigin = inverseAffineMatrix.GetRow(3);

            IRay rayReturn = global.Ray.Create();
            rayReturn.P = vectorOrigin;
            rayReturn.Dir = vectorDir;

            return rayReturn; 
        }

        public void GetRefPlane()
        {
            IGlobal global = GlobalInterface.Instance;
            IDPoint3 vectorRef0 = global.DPoint3.Create(1.0, 0.0, 0.0);
            IDPoint3 vectorRef1 = global.DPoint3.Create(0.0, 1.0, 0.0);
            IDPoint3 vectorRef2 = global.DPoint3.Create(0.0, 0.0, 1.0);
            
            // Only the rays' directions are used here; their origins are ignored.
            IPoint3 vectorUp = GetUpDirectionRay().Dir;
            IPoint3 vectorView = GetViewDirectionRay().Dir;

            IDPoint3 vectorDir0 = global.DPoint3.Create(vectorUp.X, vectorUp.Y, vectorUp.Z);
            IDPoint3 vectorDir1 = global.DPoint3.Create(vectorView.X, vectorView.Y, vectorView.Z);

            // The (int) cast truncates each angle to whole degrees, so 45.9 becomes 45 and still
            // passes a <= 45 test.
            int vectorDir1_Ref0 =  (int)GetVectorsAngle(vectorDir1, vectorRef0);
            int vectorDir1_Ref1 =  (int)GetVectorsAngle(vectorDir1, vectorRef1);
            int vectorDir1_Ref2 =  (int)GetVectorsAngle(vectorDir1, vectorRef2);

            int vectorDir0_Ref0 =  (int)GetVectorsAngle(vectorDir0, vectorRef0);
            int vectorDir0_Ref1 =  (int)GetVectorsAngle(vectorDir0, vectorRef1);
            int vectorDir0_Ref2 =  (int)GetVectorsAngle(vectorDir0, vectorRef2);

            // The list ends up with two points: first the signs for H, V and D, then the 0-based
            // world axis indices for H, V and D. The end of the method reads them by position.
            List<IPoint3> retList = new List<IPoint3>();

            // The view direction's angle to +Z picks the broad case: at most 45 looks upward, 45
            // to 135 is a side view, 135 or more looks downward. An angle of exactly 45 or 135
            // takes the earlier branch, because the tests run in order.
            if (vectorDir1_Ref2 <= 45)
            {
                // Flattening up onto the XY plane means only its horizontal heading counts in the
                // X and Y angles measured next.
                vectorDir0.Z = 0;
                vectorDir0_Ref0 =  (int)GetVectorsAngle(vectorDir0, vectorRef0);
                vectorDir0_Ref1 =  (int)GetVectorsAngle(vectorDir0, vectorRef1);

                // In this case only the flattened up vector decides. A heading near ±Y maps H to X
                // and V to Y; a heading near ±X maps H to Y and V to X. D is Z in all four cases.
                if (vectorDir0_Ref0 >= 45 && vectorDir0_Ref0 <= 135 && vectorDir0_Ref1 <= 90)
                {
                    IPoint3 _Dir = global.Point3.Create(-1, 1, 1);
                    IPoint3 _Axis = global.Point3.Create(0, 1, 2);

                    retList.Add(_Dir);
                    retList.Add(_Axis);
                }
                else if (vectorDir0_Ref0 >= 45 && vectorDir0_Ref0 <= 135 && vectorDir0_Ref1 >= 90)
                {
                    IPoint3 _Dir = global.Point3.Create(1, -1, 1);
                    IPoint3 _Axis = global.Point3.Create(0, 1, 2);

                    retList.Add(_Dir);
                    retList.Add(_Axis);
                }
                else if (vectorDir0_Ref1 >= 45 && vectorDir0_Ref1 <= 135 && vectorDir0_Ref0 <= 45)
                {
                    IPoint3 _Dir = global.Point3.Create(1, 1, 1);
                    IPoint3 _Axis = global.Point3.Create(1, 0, 2);

                    retList.Add(_Dir);
                    retList.Add(_Axis);
                }
                else if (vectorDir0_Ref1 >= 45 && vectorDir0_Ref1 <= 135 && vectorDir0_Ref0 >= 135)
                {
                    IPoint3 _Dir = global.Point3.Create(-1, -1, 1);
                    IPoint3 _Axis = global.Point3.Create(1, 0, 2);

                    retList.Add(_Dir);
                    retList.Add(_Axis);
                }
            }
            else if (vectorDir1_Ref2 >= 45 && vectorDir1_Ref2 <= 135)
            {
                vectorDir0.Z = 0;

                // Example: view (0,0.8,-0.6) is 126 degrees from +Z and lands here. Up (0,0.6,0.8)
                // is 36 degrees from +Z, so the upright half is taken, and flattened to (0,0.6,0)
                // it measures 90 to X and 0 to Y. With the view at 90 from X and 36 from Y, the
                // first side case matches: Axis_H 1, Axis_V 3, Axis_D 2, all signs +1.
                vectorDir0_Ref0 =  (int)GetVectorsAngle(vectorDir0, vectorRef0);
                vectorDir0_Ref1 =  (int)GetVectorsAngle(vectorDir0, vectorRef1);

                // Uses the angle measured before Z was zeroed, so it still reflects whether up
                // points toward +Z or toward -Z.
                if (vectorDir0_Ref2 <= 90)
                {
                    // Sides Part
                    if (vectorDir1_Ref0 >= 45 && vectorDir1_Ref0 <= 135 && vectorDir0_Ref1 <= 45 && vectorDir1_Ref1 <= 90)
                    {
                        // Every side case puts Z on V. The flattened up heading chooses whether X
                        // or Y goes on H, and the view's angles to X and Y choose the signs.
                        IPoint3 _Dir = global.Point3.Create(1, 1, 1);
                        IPoint3 _Axis = global.Point3.Create(0, 2, 1);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref0 >= 45 && vectorDir1_Ref0 <= 135 && vectorDir0_Ref1 <= 45 && vectorDir1_Ref1 >= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(-1, 1, -1);
                        IPoint3 _Axis = global.Point3.Create(0, 2, 1);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref1 >= 45 && vectorDir1_Ref1 <= 135 && vectorDir0_Ref0 >= 135 && vectorDir1_Ref0 <= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(-1, 1, 1);
                        IPoint3 _Axis = global.Point3.Create(1, 2, 0);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref1 >= 45 && vectorDir1_Ref1 <= 135 && vectorDir0_Ref0 >= 135 && vectorDir1_Ref0 >= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(1, 1, 1);
                        IPoint3 _Axis = global.Point3.Create(1, 2, 0);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref0 >= 45 && vectorDir1_Ref0 <= 135 && vectorDir0_Ref1 >= 135 && vectorDir1_Ref1 >= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(-1, 1, -1);
                        IPoint3 _Axis = global.Point3.Create(0, 2, 1);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref0 >= 45 && vectorDir1_Ref0 <= 135 && vectorDir0_Ref1 >= 135 && vectorDir1_Ref1 <= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(1, 1, -1);
                        IPoint3 _Axis = global.Point3.Create(0, 2, 1);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref1 >= 45 && vectorDir1_Ref1 <= 135 && vectorDir0_Ref0 <= 45 && vectorDir1_Ref0 >= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(1, 1, -1);
                        IPoint3 _Axis = global.Point3.Create(1, 2, 0);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref1 >= 45 && vectorDir1_Ref1 <= 135 && vectorDir0_Ref0 <= 45 && vectorDir1_Ref0 <= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(-1, 1, 1);
                        IPoint3 _Axis = global.Point3.Create(1, 2, 0);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }

                    // Bottom Part
                    else if (close_enough(vectorDir0_Ref2, 0, 10) && close_enough(vectorDir1_Ref0, 0, 10))
                    {
                        // Reached only when no side case matched. Both cases need the unflattened
                        // up within 10 degrees of +Z (whole degrees 0 to 9), and the view either
                        // near +X (0 to 9) or near -X (171 to 180). Both map H to Z, V to X and D
                        // to Y.
                        IPoint3 _Dir = global.Point3.Create(-1, 1, 1);
                        IPoint3 _Axis = global.Point3.Create(2, 0, 1);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (close_enough(vectorDir0_Ref2, 0, 10) && close_enough(vectorDir1_Ref0, 180, 10))
                    {
                        IPoint3 _Dir = global.Point3.Create(1, -1, 1);
                        IPoint3 _Axis = global.Point3.Create(2, 0, 1);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                }
                else
                {
                    // Sides Part
                    if (vectorDir1_Ref0 >= 45 && vectorDir1_Ref0 <= 135 && vectorDir0_Ref1 <= 45 && vectorDir1_Ref1 >= 90)
                    {
                        // Here up points below the horizontal plane, since its angle to +Z was
                        // over 90. The same kinds of heading tests pick different signs, and there
                        // is no near-vertical fallback.
                        IPoint3 _Dir = global.Point3.Create(1, 1, -1);
                        IPoint3 _Axis = global.Point3.Create(0, 2, 1);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref0 >= 45 && vectorDir1_Ref0 <= 135 && vectorDir0_Ref1 <= 45 && vectorDir1_Ref1 <= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(-1, -1, -1);
                        IPoint3 _Axis = global.Point3.Create(0, 2, 1);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref1 >= 45 && vectorDir1_Ref1 <= 135 && vectorDir0_Ref0 >= 135 && vectorDir1_Ref0 >= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(-1, -1, -1);
                        IPoint3 _Axis = global.Point3.Create(1, 2, 0);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref1 >= 45 && vectorDir1_Ref1 <= 135 && vectorDir0_Ref0 >= 135 && vectorDir1_Ref0 <= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(1, -1, 1);
                        IPoint3 _Axis = global.Point3.Create(1, 2, 0);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref0 >= 45 && vectorDir1_Ref0 <= 135 && vectorDir0_Ref1 >= 135 && vectorDir1_Ref1 >= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(1, -1, -1);
                        IPoint3 _Axis = global.Point3.Create(0, 2, 1);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref0 >= 45 && vectorDir1_Ref0 <= 135 && vectorDir0_Ref1 >= 135 && vectorDir1_Ref1 <= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(-1, -1, -1);
                        IPoint3 _Axis = global.Point3.Create(0, 2, 1);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref1 >= 45 && vectorDir1_Ref1 <= 135 && vectorDir0_Ref0 <= 45 && vectorDir1_Ref0 <= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(1, -1, 1);
                        IPoint3 _Axis = global.Point3.Create(1, 2, 0);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                    else if (vectorDir1_Ref1 >= 45 && vectorDir1_Ref1 <= 135 && vectorDir0_Ref0 <= 45 && vectorDir1_Ref0 >= 90)
                    {
                        IPoint3 _Dir = global.Point3.Create(-1, -1, -1);
                        IPoint3 _Axis = global.Point3.Create(1, 2, 0);

                        retList.Add(_Dir);
                        retList.Add(_Axis);
                    }
                }
            }
            else if (vectorDir1_Ref2 >= 135)
            {
                // Same tests as the upward case. Each result differs from its counterpart there
                // only in the sign of H.
                vectorDir0.Z = 0;
                vectorDir0_Ref0 =  (int)GetVectorsAngle(vectorDir0, vectorRef0);
                vectorDir0_Ref1 =  (int)GetVectorsAngle(vectorDir0, vectorRef1);

                // Example: view (0,0,-1) is 180 degrees from +Z and lands in this branch. Up
                // (0,1,0) stays the same when flattened and measures 90 to X and 0 to Y. This case
                // then sets Axis_H 1, Axis_V 2, Axis_D 3 and all three signs to +1.
                if (vectorDir0_Ref0 >= 45 && vectorDir0_Ref0 <= 135 && vectorDir0_Ref1 <= 90)
                {
                    IPoint3 _Dir = global.Point3.Create(1, 1, 1);
                    IPoint3 _Axis = global.Point3.Create(0, 1, 2);

                    retList.Add(_Dir);
                    retList.Add(_Axis);
                }
                else if (vectorDir0_Ref0 >= 45 && vectorDir0_Ref0 <= 135 && vectorDir0_Ref1 >= 90)
                {
                    IPoint3 _Dir = global.Point3.Create(-1, -1, 1);
                    IPoint3 _Axis = global.Point3.Create(0, 1, 2);

                    retList.Add(_Dir);
                    retList.Add(_Axis);
                }
                else if (vectorDir0_Ref1 >= 45 && vectorDir0_Ref1 <= 135 && vectorDir0_Ref0 <= 45)
                {
                    IPoint3 _Dir = global.Point3.Create(-1, 1, 1);
                    IPoint3 _Axis = global.Point3.Create(1, 0, 2);

                    retList.Add(_Dir);
                    retList.Add(_Axis);
                }
                else if (vectorDir0_Ref1 >= 45 && vectorDir0_Ref1 <= 135 && vectorDir0_Ref0 >= 135)
                {
                    IPoint3 _Dir = global.Point3.Create(1, -1, 1);
                    IPoint3 _Axis = global.Point3.Create(1, 0, 2);

                    retList.Add(_Dir);
                    retList.Add(_Axis);
                }
            }

            // If no case matched, retList is empty and retList[1] throws
            // ArgumentOutOfRangeException before any field changes. Adding 1 turns the indices
            // into 1 for X, 2 for Y and 3 for Z.
            Axis_H = (int)retList[1].X + 1;
            Axis_V = (int)retList[1].Y + 1;
            Axis_D = (int)retList[1].Z + 1;

            Dir_H = (int)retList[0].X;
            Dir_V = (int)retList[0].Y;
            Dir_D = (int)retList[0].Z;
        }
    }
}

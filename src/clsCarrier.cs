/*
 * Builds an Inventor assembly from XML-described carriers: each carrier part, its pins, optional
 * end pieces and optional protection parts. _createCarrier fills one instance's name and two
 * parallel lists from an XML node. _AddCarrierAndPins uses those lists to place each carrier
 * further along X, puts a pin at each named work point, and then centres the whole assembly in X
 * and Y. _addEndPieces and _addMetalProtection add parts whose name is not "0", and every placed
 * occurrence is grounded. File names are always sPath plus a name plus ".ipt", so sPath must end
 * with a directory separator.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace AlriRen
{
    class clsCarrier
    {
        public clsCarrier()
        {

        }
        /// <summary>
        /// Takes the carrier name from the node's ID attribute and records one pin per child whose
        /// own ID is not "0". The lowercased element name is kept as the work point name and the ID
        /// as the pin's part file name.
        /// </summary>
        internal void _createCarrier(XmlNode xNode)
        {
            this.sCarrierName = xNode.Attributes["ID"].Value;
            foreach(XmlNode _xNode in xNode.ChildNodes)
            {
                // A child without an ID attribute throws on the attribute lookup and is skipped
                // here. Both Add calls happen after the ID has been read, so the two lists stay
                // the same length and index j pairs a point with a part.
                try
                {
                    if (_xNode.Attributes["ID"].Value != "0")
                    {
                        this.sListPointNames.Add(_xNode.Name.ToLower());
                        this.sListPartIDs.Add(_xNode.Attributes["ID"].Value);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Works on the carriers in cListCarrier, not on this instance's own lists. Each carrier's
        /// pins are added straight after that carrier, so their positions come from that carrier's
        /// placed occurrence.
        /// </summary>
        internal void _AddCarrierAndPins(Inventor.Application oApp,
            Inventor.AssemblyComponentDefinition oCD, List<clsCarrier> cListCarrier, string sPath)
        {
            for (int i = 0; i < cListCarrier.Count; i ++)
            {
                System.Diagnostics.Debug.Print(cListCarrier[i].sCarrierName);
                Inventor.Matrix MatrixIdentity = oApp.TransientGeometry.CreateMatrix();
                double dMaxPoint = 0;
                // An empty assembly can fail to give a range box, so the offset falls back to 0.
                try { dMaxPoint = oCD.RangeBox.MaxPoint.X; }
                catch { }
                Inventor.Point oPoint0 = oApp.TransientGeometry.CreatePoint(dMaxPoint, 0d, 0d);
                // When content already exists, the carrier is shifted by the vector from work
                // point 1 to (maxX, 0, 0), which starts it at the current right edge. For example,
                // if the first carrier ends at X = 120, the second is moved toward X = 120.
                if (dMaxPoint > 0)
                {
                    Inventor.Vector oVector0 = oCD.WorkPoints[1].Point.VectorTo(oPoint0);
                    MatrixIdentity.SetTranslation(oVector0, false);
                }
                string sPath2 = sPath + cListCarrier[i].sCarrierName + ".ipt";
                Inventor.ComponentOccurrence oOccCarrier = oCD.Occurrences.Add(sPath2, MatrixIdentity);
                oOccCarrier.Grounded = true;
                for (int j = 0; j < cListCarrier[i].sListPartIDs.Count; j++)
                    addPin(oCD, oOccCarrier, 1, sPath + 
                        cListCarrier[i].sListPartIDs[j] + ".ipt", cListCarrier[i].sListPointNames[j]);
            }
            // Centring runs once, after all carriers and pins are in place, so every occurrence
            // moves by the same offset.
            moveAllToZero(oCD.Parent);
        }
        /// <summary>
        /// Places one pin part so that its origin sits on the carrier's work point sNamePt. Any
        /// failure, such as an unknown point name or a missing file, is swallowed and that pin is
        /// left out.
        /// </summary>
        private void addPin(Inventor.AssemblyComponentDefinition oCD, Inventor.ComponentOccurrence oOccCarrier, int iNumPT, string sNamePin, string sNamePt)
        {
            Inventor.Point oPoint0 = oCD.Application.TransientGeometry.CreatePoint(0, 0, 0);
            Inventor.PartComponentDefinition oPartCarrier = (Inventor.PartComponentDefinition)oOccCarrier.Definition.Document.ComponentDefinition;
            try
            {
                Inventor.WorkPoint oWP0 = oPartCarrier.WorkPoints[sNamePt];
                object oWPResult;
                // The proxy puts the work point in assembly space, so its Point already includes
                // the carrier's placement translation.
                oOccCarrier.CreateGeometryProxy(oWP0, out oWPResult);
                Inventor.WorkPointProxy oWP = (Inventor.WorkPointProxy)oWPResult;
                Inventor.Matrix MatrixTemp = oCD.Application.TransientGeometry.CreateMatrix();
                Inventor.Vector oVector0 = oPoint0.VectorTo(oWP.Point);

                MatrixTemp.SetTranslation(oVector0, false);
                Inventor.ComponentOccurrence oOccPin = oCD.Occurrences.Add(sNamePin, MatrixTemp);
                oOccPin.Grounded = true;
            }
            catch
            {}
        }
        /// <summary>
        /// Moves every occurrence by the negated centre of the assembly range box in X and Y, and
        /// leaves Z unchanged. For example, a box from X 0..200 and Y -10..30 has its centre at
        /// (100, 10), so every part moves by (-100, -10, 0).
        /// </summary>
        private void moveAllToZero(Inventor.AssemblyDocument oD)
        {
            Inventor.AssemblyComponentDefinition oAssyCarrier = oD.ComponentDefinition;
            Inventor.Box BoxA = oAssyCarrier.RangeBox;
            Inventor.Point oPoint0 = oAssyCarrier.Application.TransientGeometry.CreatePoint(
                (BoxA.MinPoint.X + BoxA.MaxPoint.X)/2, (BoxA.MinPoint.Y + BoxA.MaxPoint.Y) / 2, 0);
            Inventor.Vector oVector0 = oAssyCarrier.Application.TransientGeometry.CreateVector((0-oPoint0.X), 0 - oPoint0.Y, 0);
            Inventor.ObjectCollection oOccColl0 = oAssyCarrier.Application.TransientObjects.CreateObjectCollection();
            Inventor.ObjectCollection oOccColl1 = oAssyCarrier.Application.TransientObjects.CreateObjectCollection();
            foreach (Inventor.ComponentOccurrence oOcc in oAssyCarrier.Occurrences)
            {
                Inventor.Matrix oMatrix_Occ = oOcc.Transformation;
                Inventor.Matrix oMatrix_Trans = oAssyCarrier.Application.TransientGeometry.CreateMatrix();
                oMatrix_Trans.SetTranslation(oVector0, false);
                oMatrix_Occ.MultiplyBy(oMatrix_Trans);
                oOccColl0.Add(oOcc);
                oOccColl1.Add(oMatrix_Occ);
            }
            // All new transformations are applied together in a single call, so each part uses the
            // offset computed before anything moved.
            oD.ComponentDefinition.TransformOccurrences(oOccColl0, oOccColl1, true);
        }
        /// <summary>
        /// Should run after the carriers are placed, because the end positions come from the
        /// current range box's maximum X.
        /// </summary>
        internal void _addEndPieces(Inventor.Application oApp,
            Inventor.AssemblyComponentDefinition oCD, string sPath, 
            string sNameEndStart, string sNameEndEnd, string sNameDCO)
        {
            if (sNameEndStart != "0")
            {
                Inventor.Matrix MatrixLeftEnd180 = oApp.TransientGeometry.CreateMatrix();
                // The start piece goes at negative maxX, mirroring the end piece. It also gets a
                // half-turn rotation about the third work axis, through work point 1.
                Inventor.Point oPoint0 = oApp.TransientGeometry.CreatePoint(0-oCD.RangeBox.MaxPoint.X, 0, 0);
                Inventor.Vector oVector0 = oCD.WorkPoints[1].Point.VectorTo(oPoint0);
                MatrixLeftEnd180.SetToRotation(Math.PI, oCD.WorkAxes[3].Line.Direction.AsVector(), oCD.WorkPoints[1].Point);
                MatrixLeftEnd180.SetTranslation(oVector0, false);

                Inventor.ComponentOccurrence oOccLE = oCD.Occurrences.Add(sPath +
                    sNameEndStart + ".ipt", MatrixLeftEnd180);
                oOccLE.Grounded = true;
                // dPFO keeps the lowest Z of the placed piece. If both ends are placed, the end
                // piece's value overwrites this one.
                dPFO = oOccLE.RangeBox.MinPoint.Z;
            }
            if (sNameEndEnd != "0")
            {
                Inventor.Matrix MatrixRightEnd = oApp.TransientGeometry.CreateMatrix();
                Inventor.Point oPoint0 = oApp.TransientGeometry.CreatePoint(oCD.RangeBox.MaxPoint.X, 0, 0);
                Inventor.Vector oVector0 = oCD.WorkPoints[1].Point.VectorTo(oPoint0);
                MatrixRightEnd.SetTranslation(oVector0, false);

                Inventor.ComponentOccurrence oOccRE = oCD.Occurrences.Add(
                    sPath + sNameEndEnd + ".ipt", MatrixRightEnd);
                oOccRE.Grounded = true;
                dPFO = oOccRE.RangeBox.MinPoint.Z;
            }

            // The DCO part is placed at height dPFO. If neither end piece was placed, it uses the
            // value left from an earlier call on this instance, which starts at 0.
            if (sNameDCO != "0")
            {
                Inventor.Matrix MatrixDCO = oApp.TransientGeometry.CreateMatrix();
                Inventor.Point oPoint0 = oApp.TransientGeometry.CreatePoint(0, 0, dPFO);
                Inventor.Vector oVector0 = oCD.WorkPoints[1].Point.VectorTo(oPoint0);
                MatrixDCO.SetTranslation(oVector0, false);
    
                Inventor.ComponentOccurrence oOccDCO = oCD.Occurrences.Add(sPath + 
                    sNameDCO + ".ipt", MatrixDCO);
                oOccDCO.Grounded = true;
            }
        }
        /// <summary>
        /// The upper part keeps the identity placement. The lower one is turned half a turn about
        /// the third work axis, through work point 1.
        /// </summary>
        internal void _addMetalProtection(Inventor.Application oApp, Inventor.AssemblyComponentDefinition oCD, string sPath
            , string sNameProtectionUp, string sNameProtectionDown)

        {
            if (sNameProtectionUp != "0")
            {
                Inventor.Matrix MatrixMetalUp = oApp.TransientGeometry.CreateMatrix();
                Inventor.ComponentOccurrence oOccUp = oCD.Occurrences.Add(sPath +
                    sNameProtectionUp + ".ipt", MatrixMetalUp);
                oOccUp.Grounded = true;
            }
            if (sNameProtectionDown != "0")
            {

                Inventor.Matrix MatrixMetalDown = oApp.TransientGeometry.CreateMatrix();
                MatrixMetalDown.SetToRotation(Math.PI, oCD.WorkAxes[3].Line.Direction.AsVector(), oCD.WorkPoints[1].Point);

                Inventor.ComponentOccurrence oOccDown = oCD.Occurrences.Add(sPath +
                    sNameProtectionDown + ".ipt", MatrixMetalDown);
                oOccDown.Grounded = true;
            }
        }

        /// <summary>
        /// Turns every occurrence half a turn about the Y axis through the model origin. The
        /// changes are collected first and applied in one TransformOccurrences call.
        /// </summary>
        internal void _rotate_Y_180(Inventor.AssemblyDocument _oAssyDoc)
        {
            Inventor.Vector vector0 = _oAssyDoc.Parent.TransientGeometry.CreateVector(0,1, 0);
            Inventor.ObjectCollection oOccColl0 = _oAssyDoc.Parent.TransientObjects.CreateObjectCollection();
            Inventor.ObjectCollection oOccColl1 = _oAssyDoc.Parent.TransientObjects.CreateObjectCollection();
            foreach (Inventor.ComponentOccurrence oOcc in _oAssyDoc.ComponentDefinition.Occurrences)
            {
                Inventor.Point oPointOrigin = _oAssyDoc.Parent.TransientGeometry.CreatePoint(0, 0, 0);
                Inventor.Matrix oMatrix_Occ = oOcc.Transformation;
                Inventor.Matrix oMatrix_Trans = _oAssyDoc.Parent.TransientGeometry.CreateMatrix();
                oMatrix_Trans.SetToRotation(Math.PI, vector0, oPointOrigin);
                oMatrix_Occ.MultiplyBy(oMatrix_Trans);
                oOccColl0.Add(oOcc);
                oOccColl1.Add(oMatrix_Occ);
            }
            _oAssyDoc.ComponentDefinition.TransformOccurrences(oOccColl0, oOccColl1, true);
        }

        internal string sCarrierName = "";
        /// <summary>
        /// Lowest Z of the most recent end piece placed by _addEndPieces. That method's DCO
        /// placement reads it.
        /// </summary>
        double dPFO = 0;
        /// <summary>
        /// Parallel to sListPartIDs: entry j holds the work point name for pin part j.
        /// </summary>
        internal List<string> sListPointNames = new List<string>();
        internal List<string> sListPartIDs = new List<string>();
    }
}

/*
 * Static accessors in edsCADView.Entity let callers handle drawing figures passed as plain object.
 * Most methods cast with as to a single VectorDraw type (polyline, multiline, rect, text, mtext,
 * image, insert, attribute definition or block) and read or write one property. Points cross this
 * boundary as double arrays in x, y, z order. Vertex and attribute positions are 1-based and are
 * turned into list indices by subtracting one. An object of the wrong type makes the cast yield
 * null, so the first member access then throws NullReferenceException. The file also declares two
 * enums nested in edsCADView.
 */
using selbeZa;


using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace lorveTro
{
    public partial class edsCADView : IEdsCADView
    {
        private partial class Entity
        {
            /// <summary>
            /// Returns the vertex count, which is the highest valid 1-based index for
            /// getPlineVertex, setPLineVertex and removePLineVertex.
            /// </summary>
            public static int getPlineNumVertex(object o)
            {
                vdPolyline pl = o as vdPolyline;
                return pl.VertexList.Count;
            }
            public static int getMlineNumVertex(object o)
            {
                vdMultiline ml = o as vdMultiline;
                return ml.VertexList.Count;
            }
            /// <summary>
            /// index is 1-based: index 1 reads VertexList[0], and index Count reads the last
            /// vertex. An index of 0 or Count+1 falls outside the list.
            /// </summary>
            public static double[] getPlineVertex(object o, int index)
            {
				vdPolyline pl = o as vdPolyline;

				Vertex v = pl.VertexList[index - 1];
				return new double[] { v.x, v.y, v.z };
            }
			/// <summary>
			/// Same 1-based convention as getPlineVertex, applied to a multiline's VertexList.
			/// </summary>
			public static double[] getMlineVertex(object o, int index)
			{
				vdMultiline ml = o as vdMultiline;

				Vertex v = ml.VertexList[index - 1];
				return new double[] { v.x, v.y, v.z };
			}
			/// <summary>
			/// Copies the insertion point into a new three-item array, so later changes to the
			/// array do not move the rectangle.
			/// </summary>
			public static double[] getRectInsertion(object o)
            {
                vdRect r = o as vdRect;

                return new double[] { r.InsertionPoint.x, r.InsertionPoint.y, r.InsertionPoint.z };

            }
            public static double getRectWidth(object o)
            {
                vdRect r = o as vdRect;

                return r.Width;
            }
            public static double getRectHeight(object o)
            {
                vdRect r = o as vdRect;

                return r.Height;
            }

            public static double[] getTextInsertion(object o)
            {
                vdText t = o as vdText;

                return new double[] { t.InsertionPoint.x, t.InsertionPoint.y, t.InsertionPoint.z };

            }
            public static string getTextString(object o)
            {
                vdText t = o as vdText;

                return t.TextString;
            }
            public static double getTextRotation(object o)
            {
                vdText t = o as vdText;

                return t.Rotation;
            }
            public static double getTextHeight(object o)
            {
                vdText t = o as vdText;

                return t.Height;
            }

            public static double[] getMTextInsertion(object o)
            {
                vdMText t = o as vdMText;

                return new double[] { t.InsertionPoint.x, t.InsertionPoint.y, t.InsertionPoint.z };

            }
            public static string getMTextString(object o)
            {
                vdMText t = o as vdMText;

                return t.TextString;
            }
            public static double getMTextRotation(object o)
            {
                vdMText t = o as vdMText;

                return t.Rotation;
            }
            public static double getMTextHeight(object o)
            {
                vdMText t = o as vdMText;

                return t.Height;
            }

            public static double[] getImageInsertion(object o)
            {
                vdImage t = o as vdImage;

                return new double[] { t.InsertionPoint.x, t.InsertionPoint.y, t.InsertionPoint.z };

            }
            /// <summary>
            /// The image's file name is read from its URL property.
            /// </summary>
            public static string getImageFileName(object o)
            {
                vdImage t = o as vdImage;

                return t.URL;
            }
            public static double getImageScale(object o)
            {
                vdImage t = o as vdImage;

                return t.ImageScale;
            }
			/// <summary>
			/// Only the rotation is set here; no other image property is written back.
			/// </summary>
			public static void setImageRotation(object o,double rotation)
			{
				vdImage t = o as vdImage;

                t.Rotation = rotation;

			}



			public static double[] getInsertInsertion(object o)
            {
                vdInsert t = o as vdInsert;

                return new double[] { t.InsertionPoint.x, t.InsertionPoint.y, t.InsertionPoint.z };

            }
            /// <summary>
            /// point must hold at least three items; they become x, y and z of a new gPoint, which
            /// replaces the insertion point.
            /// </summary>
            public static void setInsertInsertion(object o,double[] point)
            {
                vdInsert t = o as vdInsert;
                gPoint p = new gPoint(point[0], point[1], point[2]);
                t.InsertionPoint = p;
            }


            public static string getInsertBlockName(object o)
            {
                vdInsert t = o as vdInsert;

                return t.Block.Name;
            }
            /// <summary>
            /// Returns the external reference path of the block the insert uses, not the insert's
            /// own data.
            /// </summary>
            public static string getInsertReference(object o)
            {
                vdInsert t = o as vdInsert;

                return t.Block.ExternalReferencePath;
            }
            public static double getInsertXScale(object o)
            {
                vdInsert t = o as vdInsert;

                return t.Xscale;
            }
            public static double getInsertYScale(object o)
            {
                vdInsert t = o as vdInsert;

                return t.Yscale;
            }
            public static double getInsertRotation(object o)
            {
                vdInsert t = o as vdInsert;

                return t.Rotation;
            }
            /// <summary>
            /// Counts the attributes attached to this insert instance, not the attribute
            /// definitions inside its block.
            /// </summary>
            public static int getInsertNumOfAttributes(object o)
            {
                vdInsert t = o as vdInsert;

                vdBlock b = t.Block;

                return t.Attributes.Count;


            }
            /// <summary>
            /// index is 1-based: index 1 returns the tag of Attributes[0]. Pair it with
            /// getInsertNumOfAttributes to walk over all of them.
            /// </summary>
            public static string getInsertAttribTagItem(object o, int index)
            {
                vdInsert t = o as vdInsert;

                return t.Attributes[index - 1].TagString;
            }

            /// <summary>
            /// Updates an existing attribute through SetAttribValue, matched by tag, instead of
            /// adding a new one.
            /// </summary>
            public static void setInsertAttribTagValue(object o, string tag, string value)
            {
                vdInsert t = o as vdInsert;
                t.SetAttribValue(tag, value);
                return;
            }
            public static void createInsertDefaultAttribute(object o)
            {
                vdInsert t = o as vdInsert;
                t.CreateDefaultAttributes();
                return;
            }
            /// <summary>
            /// Always appends a new vdAttrib tied to the insert's document, without checking for an
            /// existing tag. Calling it twice with the same tag leaves two attributes with that
            /// tag.
            /// </summary>
            public static void addInsertAttribTagValue(object o, string tag, string value)
            {
                vdInsert t = o as vdInsert;
                vdAttrib a = new vdAttrib(t.Document);
				a.TagString = tag;
				a.ValueString = value;
				t.Attributes.Add(a);
				return;
            }

            public static void setInsertXScale(object o, double scaleX)
            {
                vdInsert t = o as vdInsert;

                t.Xscale = scaleX;
                return;
            }
            public static void setInsertYScale(object o, double scaleY)
            {
                vdInsert t = o as vdInsert;

                t.Yscale = scaleY;
                return;

            }
            public static void setInsertRotation(object o, double rotation)
            {
                vdInsert t = o as vdInsert;

                t.Rotation = rotation;
                return;

            }
            /// <summary>
            /// Collects the attribute definitions from the block's entities, not the values on this
            /// insert. Use getAttribTag, getAttribDisplay and getAttribValue to read each returned
            /// object.
            /// </summary>
            public static object[] getInsertAttributes(object o)
            {
                vdInsert t = o as vdInsert;

                vdBlock b = t.Block;
                List<object> list = new List<object>();
                foreach (vdFigure f in b.Entities)
                {
                    // The runtime type name must be exactly vdAttribDef, so any figure of a type
                    // with another name is not collected.
                    if (f.GetType().Name.Equals("vdAttribDef"))
                    {
                        list.Add(f);
                    }
                }
                return list.ToArray();

            }

            public static string getAttribTag(object o)
            {
                vdAttribDef r = o as vdAttribDef;

                return r.TagString;
            }


            /// <summary>
            /// Returns the text as the definition would display it, which GetDisplayString
            /// computes; getAttribValue returns the stored ValueString instead.
            /// </summary>
            public static string getAttribDisplay(object o)
            {
                vdAttribDef r = o as vdAttribDef;

                return r.GetDisplayString();
            }

            public static string getAttribValue(object o)
            {
                vdAttribDef r = o as vdAttribDef;

                return r.ValueString;
            }


            /// <summary>
            /// The capitalised PLine and MLine names delegate to the lowercase versions, so both
            /// spellings share one 1-based behaviour.
            /// </summary>
            public static double[] getPLineVertex(object o, int index)
            {
				return getPlineVertex(o, index);

			}
			public static double[] getMLineVertex(object o, int index)
			{
				return getMlineVertex(o, index);

			}

			/// <summary>
			/// Builds the whole x, y, z array and keeps only item 0; the Y variants keep item 1.
			/// </summary>
			public static double getPLineVertexX(object o, int index)
			{
				return getPLineVertex(o, index)[0];
			}
			public static double getPLineVertexY(object o, int index)
			{
				return getPLineVertex(o, index)[1];
			}

			public static double getMLineVertexX(object o, int index)
			{
				return getMLineVertex(o, index)[0];
			}
			public static double getMLineVertexY(object o, int index)
			{
				return getMLineVertex(o, index)[1];
			}
			/// <summary>
			/// 1-based: index 1 removes VertexList[0], and every later vertex shifts down by one
			/// position.
			/// </summary>
			public static void removePLineVertex(object o, int index)
            {
                vdPolyline pl = o as vdPolyline;
                pl.VertexList.RemoveAt(index - 1);
            }
            /// <summary>
            /// Replaces the whole Vertex at 1-based index with one built from point[0], point[1]
            /// and point[2].
            /// </summary>
            public static void setPLineVertex(object o, int index, double[] point)
            {
                vdPolyline pl = o as vdPolyline;
                pl.VertexList[index - 1] = new Vertex(point[0], point[1], point[2]);
            }
            /// <summary>
            /// The integer is cast directly to VdConstPlineFlag with no range check, so it must
            /// match a value of that enum. setPLSplineFlag does the same with VdConstSplineFlag.
            /// </summary>
            public static void setPLFlag(object o, int value)
            {
                vdPolyline pl = o as vdPolyline;
                pl.Flag = (VectorDraw.Professional.Constants.VdConstPlineFlag)value;
            }
            public static void setPLSplineFlag(object o, int value)
            {
                vdPolyline pl = o as vdPolyline;
                pl.SPlineFlag = (VectorDraw.Professional.Constants.VdConstSplineFlag)value;
            }
            public static void setPLFillColor(object o, int value)
            {

            }
            public static void setPLFillBkColor(object o, int value)
            {

            }
            public static void setPLFillMode(object o, int value)
            {

            }
            public static void setPLHatchBlock(object o, string value)
            {

            }
            public static void setPLHatchAngle(object o, double value)
            {

            }
            public static void setPLHatchScale(object o, double value)
            {

            }

            /// <summary>
            /// The new vertex goes in at 1-based index, so index 1 puts it in front of the current
            /// first vertex.
            /// </summary>
            public static void insertPLineVertex(object o, int index, double[] point)
            {

                Vertex v = new Vertex(point[0], point[1], point[2]);
                vdPolyline pl = o as vdPolyline;
                pl.VertexList.InsertAt(index - 1, v);
            }
            /// <summary>
            /// Unlike the vertex helpers, this reads position 0 directly and returns the first
            /// entity of the block.
            /// </summary>
            public static object getBlockStart(object o)
            {
                vdBlock r = o as vdBlock;

                return r.Entities[0];

            }
            public static object getBlockNext(object o)
            {
                throw new Exception("Non implementato!");

            }

            public static object getBlockEntities(object o)
            {
                vdBlock b = o as vdBlock;

                return b.Entities;
            }

            public static double[] getBlockOrigin(object o)
            {
                vdBlock b = o as vdBlock;

                return new double[] { b.Origin.x, b.Origin.y, b.Origin.z };
            }
            /// <summary>
            /// Replaces the block origin with a new gPoint built from the three items of point.
            /// </summary>
            public static void setBlockOrigin(object o, double[] point)
            {
                vdBlock b = o as vdBlock;

                b.Origin = new gPoint(point[0], point[1], point[2]);

                return;
            }
            /// <summary>
            /// Calls AttributeSync on the block that the given insert references, so the insert
            /// only serves to reach that block.
            /// </summary>
            public static void checkAttributes(object o)
            {
                vdInsert t = o as vdInsert;
                t.Block.AttributeSync();
                return;
            }




            public static string getBlockName(object o)
            {
                vdBlock b = o as vdBlock;

                return b.Name;
            }
            public static void setBlockName(object o, string name)
            {
                vdBlock b = o as vdBlock;

                b.Name = name;

                return;
            }

        }

		public enum _3DViewMode
		{
			vrot, shade, shadeon, render, hide, wire,
			vfront, vise, vleft, vback, vright, vtop
		}

		public enum typeRepeatCommand
		{
			nothing, @add, moveVertex
		}
    }

}

/*
 * Represents a solid as three linked lists: vertices, faces made of loops of 1-based vertex
 * numbers, and blocks that list 1-based face numbers. CreateCylinder builds a prism from a polygon
 * circle, and Append and IncludeSolid merge solids by shifting those numbers so they keep pointing
 * at the right items. The bounds and face-lookup methods follow the numbers back to coordinates.
 * They treat each face's first loop as its boundary, and GetBlockBounds also collects the later
 * loops when inner boxes are requested. Any edit to the lists must keep these numbers consistent.
 */
using System;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ssl{
	public sealed class SslSolidData : SslShapeData{
		#region Fields
		/// <summary>
		/// Each block's FaceNumber entries are 1-based positions in _faces, so removing or
		/// reordering faces changes what every block refers to.
		/// </summary>
		private SslBlockDataCollection _blocks;
		/// <summary>
		/// Each face's loops hold 1-based positions in _vertices.
		/// </summary>
		private SslFaceDataCollection _faces;
		#endregion
		#region Constructors
		public SslSolidData() : base(SslShapeType.Solid){
			_blocks = new SslBlockDataCollection();
			_faces = new SslFaceDataCollection();
		}
		#endregion
		#region Override Methods
		/// <summary>
		/// Blocks and faces go through their own Copy methods, and vertices are added one by one,
		/// so the copy gets lists of its own.
		/// </summary>
		public override SslShapeData Copy(){
			SslSolidData rst = new SslSolidData();
			foreach(SslBlockData blockData in _blocks){
				rst.Blocks.Add(blockData.Copy());
			}
			foreach(SslFaceData faceData in _faces){
				rst.Faces.Add(faceData.Copy());
			}
			foreach(Vector3d v3d in _vertices){
				rst.Vertices.Add(v3d);
			}
			return rst;
		}
		#endregion
		#region Method
		/// <summary>
		/// Adds the other solid after this one's contents and shifts its numbers so they still
		/// point at the same geometry; a null argument changes nothing.
		/// </summary>
		public void Append(SslSolidData solidData){
			if(null == solidData){
				return;
			}
			// The counts are taken before anything is added, because reading them afterwards would
			// shift by the enlarged totals. Example: with 8 vertices and 6 faces here, an appended
			// loop's vertex 3 becomes 11 and an appended block's face 2 becomes 8.
			int vertexCount = _vertices.Count;
			foreach(Vector3d v3d in solidData.Vertices){
				_vertices.Add(v3d);
			}
			SslFaceData faceData = null;
			SslLoopData loopData = null;
			int faceCount = _faces.Count;
			foreach(SslFaceData sslFaceData in solidData.Faces){
				// Faces and loops are rebuilt rather than shared, so the appended solid's own
				// numbers stay as they were.
				faceData = new SslFaceData();
				foreach(SslLoopData sslLoopData in sslFaceData.Loops){
					loopData = new SslLoopData();
					foreach(int v in sslLoopData.VertexNumberSet){
						loopData.VertexNumberSet.Add(vertexCount+v);
					}
					faceData.Loops.Add(loopData);
				}
				_faces.Add(faceData);
			}
			SslBlockData blockData = null;
			foreach(SslBlockData sslBlockData in solidData.Blocks){
				// Each appended block keeps its material values under a material number of its own.
				blockData = new SslBlockData(_blocks.Count + 1);
				blockData.Density = sslBlockData.Density;
				blockData.PoissonsRatio = sslBlockData.PoissonsRatio;
				blockData.YoungsModulus = sslBlockData.YoungsModulus;
				foreach(int v in sslBlockData.FaceNumber){
					blockData.FaceNumber.Add(faceCount+v);
				}
				_blocks.Add(blockData);
			}
		}
		/// <summary>
		/// Builds a closed prism. With n as numberOfDivision, the circle from GetLinearCircle
		/// shifted by axialVector gives vertices 1..n and the unshifted circle gives n+1..2n.
		/// Returns null when no circle comes back. The loops number vertices as though the array
		/// holds exactly n points.
		/// </summary>
		public static SslSolidData CreateCylinder(Point3d center, double radius, uint numberOfDivision, Vector3d axialVector){
			Vector3d[] v3ds = GeometricDataSupporter.GetLinearCircle(center, radius, numberOfDivision);
			if(null == v3ds){
				return null;
			}
			SslSolidData rst = new SslSolidData();
			SslFaceData faceData = null;
			SslLoopData loopData = null;
			//
			//Vertex data set
			foreach(Vector3d v3d in v3ds){
				rst.Vertices.Add(v3d+axialVector);
			}
			foreach(Vector3d v3d in v3ds){
				rst.Vertices.Add(v3d);
			}
			//
			//Face data set
			faceData = new SslFaceData();
			loopData = new SslLoopData();
			for(int i=1; i<=numberOfDivision; i++){
				loopData.VertexNumberSet.Add(i);
			}
			faceData.Loops.Add(loopData);
			rst.Faces.Add(faceData);

			uint vertexCount = 2*numberOfDivision;
			faceData = new SslFaceData();
			loopData = new SslLoopData();
			for(uint i=vertexCount; i>numberOfDivision; i--){
				loopData.VertexNumberSet.Add((int)i);
			}
			faceData.Loops.Add(loopData);
			rst.Faces.Add(faceData);

			// Side face i joins i, n+i, n+i+1 and i+1, and the last one wraps back to n+1 and 1.
			// Example with n=4: {1,5,6,2}, {2,6,7,3}, {3,7,8,4}, {4,8,5,1}, giving n+2 = 6 faces
			// in all.
			for(int i=1; i<=numberOfDivision; i++){
				faceData = new SslFaceData();
				loopData = new SslLoopData();
				if(i != numberOfDivision){
					loopData.VertexNumberSet.AddRange(new int[]{i, (int)numberOfDivision+i, (int)numberOfDivision+(i+1), i+1});
				}
				else{
					loopData.VertexNumberSet.AddRange(new int[]{i, (int)vertexCount, (int)numberOfDivision+1, 1});
				}
				faceData.Loops.Add(loopData);
				rst.Faces.Add(faceData);
			}

			//
			//Block data set
			SslBlockData blockData = new SslBlockData();
			int faceCount = rst.Faces.Count;
			for(int i=1; i<=faceCount; i++){
				blockData.FaceNumber.Add(i);
			}
			rst.Blocks.Add(blockData);

			return rst;
		}
		/// <summary>
		/// Returns the 0-based index of the block's first face whose first loop lies wholly on the
		/// requested side of the block's outer box. Left/Right compare X, Bottom/Top compare Y and
		/// Back/Front compare Z. Returns -1 when the block index is out of range or no face
		/// matches.
		/// </summary>
		public int FaceIndexOf(int blockIndex, FaceLocation location){
			if(blockIndex < 0 || blockIndex >= _blocks.Count){
				return -1;
			}
			SslBlockData blockData = _blocks[blockIndex];
			SslFaceData faceData = null;
			NumberCollection blockFaceNumberSet = blockData.FaceNumber;
			NumberCollection faceAllVertexNumberSet = null;
			SslLoopDataCollection loops = null;
			Vector3d v3d = Vector3d.Zero;
			bool existsDiffPos = false;
			double pos = 0, vertexPos = 0;
			// The outer bounds come from first loops only, the same loops tested below.
			var outerBounds = GetBlockOuterBounds(blockIndex);
			switch(location){
			case FaceLocation.Left:   pos = outerBounds.Left;   break;
			case FaceLocation.Right:  pos = outerBounds.Right;  break;
			case FaceLocation.Bottom: pos = outerBounds.Bottom; break;
			case FaceLocation.Top:    pos = outerBounds.Top;    break;
			case FaceLocation.Back:   pos = outerBounds.Back;   break;
			case FaceLocation.Front:  pos = outerBounds.Front;  break;
			}
			foreach(int faceNumber in blockFaceNumberSet){
				faceData = _faces[faceNumber-1];
				loops = faceData.Loops;
				// Faces with no loops are skipped, and a first loop with no vertex numbers counts
				// as a match.
				if(loops.Count > 0){
					existsDiffPos = false;
					faceAllVertexNumberSet = loops[0].VertexNumberSet;
					foreach(int vertexNumber in faceAllVertexNumberSet){
						v3d = _vertices[vertexNumber-1];
						switch(location){
						case FaceLocation.Left:   vertexPos = v3d.X; break;
						case FaceLocation.Right:  vertexPos = v3d.X; break;
						case FaceLocation.Bottom: vertexPos = v3d.Y; break;
						case FaceLocation.Top:    vertexPos = v3d.Y; break;
						case FaceLocation.Back:   vertexPos = v3d.Z; break;
						case FaceLocation.Front:  vertexPos = v3d.Z; break;
						}
						// A single vertex farther than DataStateManager.Tolerance from the side
						// rules the face out. Example: with the box's Left at 0, a quad whose X
						// values are 0,0,0,0 matches Left, while one with 0,0,5,5 does not.
						if(Math.Abs(vertexPos-pos) > DataStateManager.Tolerance){
							existsDiffPos = true;
							break;
						}
					}
					if(!existsDiffPos){
						return faceNumber-1;
					}
				}
			}
			return -1;
		}
		/// <summary>
		/// Returns boxes by loop position across all of the block's faces: entry i bounds the i-th
		/// loop of every face that has one. Without includeInnerBox only first loops are read,
		/// giving at most one box. An out-of-range block yields an empty collection.
		/// </summary>
		public BoundingBox3dCollection GetBlockBounds(int blockIndex, bool includeInnerBox){
			BoundingBox3dCollection boxs = new BoundingBox3dCollection();
			if(blockIndex < 0 || blockIndex >= _blocks.Count){
				return boxs;
			}
			SslBlockData blockData = _blocks[blockIndex];
			SslFaceData faceData = null;
			SslLoopDataCollection loops = null;
			NumberCollection blockFaceNumberSet = blockData.FaceNumber;
			NumberCollection faceAllVertexNumberSet = null;
			Vector3d v3d = Vector3d.Zero, outerMin = Vector3d.Zero, outerMax = Vector3d.Zero;
			Vector3dCollection innerMin = new Vector3dCollection(), innerMax = new Vector3dCollection();
			// Stays 1 when inner boxes are off. When they are on, it is reset for each face to
			// that face's loop count, so faces may contribute different numbers of loops.
			int faceCount = 1;
			foreach(int faceNumber in blockFaceNumberSet){
				faceData = _faces[faceNumber-1];
				loops = faceData.Loops;
				if(includeInnerBox){
					faceCount = loops.Count;
				}
				for(int i=0; i<faceCount; i++){
					// Accumulators grow on demand and start at the sentinels, so the first vertex
					// for a position replaces them.
					if(i >= innerMin.Count){
						innerMin.Add(Vector3d.MaxVector);
					}
					if(i >= innerMax.Count){
						innerMax.Add(Vector3d.MinVector);
					}
					faceAllVertexNumberSet = loops[i].VertexNumberSet;
					foreach(int vertexNumber in faceAllVertexNumberSet){
						v3d = _vertices[vertexNumber-1];
						// The current extremes are read, widened and written back to the lists for
						// each vertex.
						outerMin = innerMin[i];
						outerMax = innerMax[i];
						if(v3d.X < outerMin.X){
							outerMin.X = v3d.X;
						}
						if(v3d.Y < outerMin.Y){
							outerMin.Y = v3d.Y;
						}
						if(v3d.Z < outerMin.Z){
							outerMin.Z = v3d.Z;
						}
						if(v3d.X > outerMax.X){
							outerMax.X = v3d.X;
						}
						if(v3d.Y > outerMax.Y){
							outerMax.Y = v3d.Y;
						}
						if(v3d.Z > outerMax.Z){
							outerMax.Z = v3d.Z;
						}
						innerMin[i] = outerMin;
						innerMax[i] = outerMax;
					}
				}
			}
			// A box is kept only when min differs from max and something was accumulated. A
			// degenerate first entry returns the collection empty, while later degenerate entries
			// are skipped. Example: for an IncludeSolid result with inner boxes on, entry 0 spans
			// the outer rings and entry 1 spans the caps' second loops.
			faceCount = innerMin.Count;
			for(int i=0; i<faceCount; i++){
				outerMin = innerMin[i];
				outerMax = innerMax[i];
				if(outerMin != outerMax &&
				   outerMin != Vector3d.MaxVector &&
				   outerMax != Vector3d.MinVector){
					boxs.Add(new BoundingBox3d(outerMin, outerMax));
				}
				else if(i == 0){
					return boxs;
				}
			}
			return boxs;
		}
		/// <summary>
		/// Bounds of the first loop of each face in the block. Returns BoundingBox3d.Empty for an
		/// out-of-range index or when no vertex was read. It also returns Empty when any axis
		/// extent is below DataStateManager.Tolerance, so a flat block gives no box.
		/// </summary>
		public BoundingBox3d GetBlockOuterBounds (int blockIndex) {
			if(blockIndex < 0 || blockIndex >= _blocks.Count){
				return BoundingBox3d.Empty;
			}
			SslBlockData blockData = _blocks[blockIndex];
			SslFaceData faceData = null;
			SslLoopDataCollection loops = null;
			NumberCollection blockFaceNumberSet = blockData.FaceNumber;
			NumberCollection faceAllVertexNumberSet = null;
			Vector3d v3d = Vector3d.Zero, outerMin = Vector3d.MaxVector, outerMax = Vector3d.MinVector;
			foreach(int faceNumber in blockFaceNumberSet){
				faceData = _faces[faceNumber-1];
				loops = faceData.Loops;
				if(loops.Count > 0){
					faceAllVertexNumberSet = loops[0].VertexNumberSet;
					foreach(int vertexNumber in faceAllVertexNumberSet){
						v3d = _vertices[vertexNumber-1];
						if(v3d.X < outerMin.X){
							outerMin.X = v3d.X;
						}
						if(v3d.Y < outerMin.Y){
							outerMin.Y = v3d.Y;
						}
						if(v3d.Z < outerMin.Z){
							outerMin.Z = v3d.Z;
						}
						if(v3d.X > outerMax.X){
							outerMax.X = v3d.X;
						}
						if(v3d.Y > outerMax.Y){
							outerMax.Y = v3d.Y;
						}
						if(v3d.Z > outerMax.Z){
							outerMax.Z = v3d.Z;
						}
					}
				}
			}
			if(Math.Abs(outerMax.X-outerMin.X) < DataStateManager.Tolerance  ||
			   Math.Abs(outerMax.Y-outerMin.Y) < DataStateManager.Tolerance  ||
			   Math.Abs(outerMax.Z-outerMin.Z) < DataStateManager.Tolerance  ||
			   outerMin == Vector3d.MaxVector ||
			   outerMax == Vector3d.MinVector){
				return BoundingBox3d.Empty;
			}
			return new BoundingBox3d(outerMin, outerMax);
		}
        /// <summary>
        /// Replaces this solid's blocks, faces and vertices with those built by the static
        /// overload, adding the built objects to this solid's lists as they are; a null inner solid
        /// leaves everything unchanged.
        /// </summary>
        public void IncludeSolid (SslSolidData innerSolid) {
            if (innerSolid == null) return;

            var solid = IncludeSolid (this, innerSolid);

            if (solid == null) return;

            _blocks.Clear ();
            foreach (SslBlockData block in solid.Blocks) _blocks.Add (block);

            _faces.Clear ();
            foreach (SslFaceData face in solid.Faces) _faces.Add (face);

            _vertices.Clear ();
            foreach (Vector3d vertex in solid.Vertices) _vertices.Add (vertex);
        }
        /// <summary>
        /// Builds a one-block solid whose caps each gain innerSolid's matching cap loop as a second
        /// loop. Both inputs must be laid out as CreateCylinder makes them: the first half of the
        /// vertices form one ring and the second half the other, faces 1 and 2 are the caps, and
        /// every later face is a four-vertex quad.
        /// </summary>
        public static SslSolidData IncludeSolid (SslSolidData outerSolid, SslSolidData innerSolid) {
            SslSolidData solid = new SslSolidData ();

            // p1 and p2 are the ring sizes, each half a vertex count under integer division.
            var orgVertexPart1 = outerSolid.Vertices.Count / 2;
            var orgVertexPart2 = innerSolid.Vertices.Count / 2;

            // Result vertices run outer ring 1 (1..p1), inner ring 1 (p1+1..p1+p2), outer ring 2
            // (p1+p2+1..2p1+p2), then inner ring 2. Example with p1 = p2 = 4: 1-4, 5-8, 9-12 and
            // 13-16.
            int numTrav = 0;
            int endNum  = orgVertexPart1;
            for(int i = numTrav; i < endNum; i++){
                solid.Vertices.Add (outerSolid.Vertices[i]);
            }

            endNum  = orgVertexPart2;
            for(int i = numTrav; i < endNum; i++){
                solid.Vertices.Add (innerSolid.Vertices[i]);
            }

            numTrav = orgVertexPart1;
            endNum  = 2 * orgVertexPart1;
            for(int i = numTrav; i < endNum; i++){
                solid.Vertices.Add (outerSolid.Vertices[i]);
            }

            numTrav = orgVertexPart2;
            endNum  = 2 * orgVertexPart2;
            for(int i = numTrav; i < endNum; i++){
                solid.Vertices.Add (innerSolid.Vertices[i]);
            }

            // First cap: the outer loop keeps its numbers because outer ring 1 stays at the front,
            // and the inner loop shifts by p1, giving {1,2,3,4} and {5,6,7,8}.
            var outerLoop = outerSolid.Faces[0].Loops[0];
            var innerLoop = innerSolid.Faces[0].Loops[0];

            var faceData   = new SslFaceData ();

            var innerNumbers = new SslLoopData ();
            var offset       = orgVertexPart1;
            foreach (int i in innerLoop.VertexNumberSet) {
                innerNumbers.VertexNumberSet.Add (offset + i);
            }

            faceData.Loops.Add (outerLoop.Copy ());
            faceData.Loops.Add (innerNumbers);

            solid.Faces.Add (faceData);

            // Second cap: outer ring 2 numbers rise by p2 and inner ring 2 numbers by 2*p1. So
            // {8,7,6,5} becomes {12,11,10,9}, and the inner loop becomes {16,15,14,13}.
            outerLoop = outerSolid.Faces[1].Loops[0];
            innerLoop = innerSolid.Faces[1].Loops[0];

            faceData    = new SslFaceData ();
            innerNumbers = new SslLoopData ();

            offset = orgVertexPart2;
            foreach (int i in outerLoop.VertexNumberSet) {
                innerNumbers.VertexNumberSet.Add (offset + i);
            }

            faceData.Loops.Add (innerNumbers);

            innerNumbers = new SslLoopData ();
            offset = 2 * orgVertexPart1;
            foreach (int i in innerLoop.VertexNumberSet) {
                innerNumbers.VertexNumberSet.Add (offset + i);
            }

            faceData.Loops.Add (innerNumbers);
            solid.Faces.Add (faceData);

            // Outer side quads keep entries 0 and 3, which lie on ring 1, and shift entries 1 and
            // 2, on ring 2, by p2; so {1,5,6,2} becomes {1,9,10,2}.
            var numberOfFaces = outerSolid.Faces.Count;
            for (int i = 2; i < numberOfFaces; i++) {
                outerLoop = outerSolid.Faces[i].Loops[0];
                faceData  = new SslFaceData ();
                var numbers = new SslLoopData ();

                numbers.VertexNumberSet.AddRange (new int[] {
                    outerLoop.VertexNumberSet[0],
                    outerLoop.VertexNumberSet[1] + orgVertexPart2,
                    outerLoop.VertexNumberSet[2] + orgVertexPart2,
                    outerLoop.VertexNumberSet[3]
                });

                faceData.Loops.Add (numbers);
                solid.Faces.Add (faceData);
            }

            // Inner side quads are written in reverse order, which reverses their winding. Ring-1
            // entries shift by p1 and ring-2 entries by 2*p1, so {1,5,6,2} becomes {6,14,13,5}.
            var numberOfFaces2 = innerSolid.Faces.Count;
            offset = 2 * orgVertexPart1;

            for (int i = 2; i < numberOfFaces2; i++) {
                innerLoop = innerSolid.Faces[i].Loops[0];
                faceData  = new SslFaceData ();
                var numbers = new SslLoopData ();

                numbers.VertexNumberSet.AddRange (new int[] {
                    innerLoop.VertexNumberSet[3] + orgVertexPart1,
                    innerLoop.VertexNumberSet[2] + offset,
                    innerLoop.VertexNumberSet[1] + offset,
                    innerLoop.VertexNumberSet[0] + orgVertexPart1
                });

                faceData.Loops.Add (numbers);
                solid.Faces.Add (faceData);
            }

            // A single default block lists every face; the example gives 2 + 4 + 4 = 10 faces, and
            // the inputs' blocks are not read.
            var blockData = new SslBlockData ();
            numberOfFaces = solid.Faces.Count;

            for (int i = 1; i <= numberOfFaces; i++) {
                blockData.FaceNumber.Add (i);
            }

            solid.Blocks.Add (blockData);

            return solid;
        }
		#endregion
		#region Property
		public SslBlockDataCollection Blocks{
			get { return _blocks; }
		}
		public SslFaceDataCollection Faces{
			get { return _faces; }
		}
		public int NumberOfBlocks{
			get { return _blocks.Count; }
		}
		public int NumberOfFaces{
			get { return _faces.Count; }
		}
		#endregion
		#region SslBlockDataCollection
		/// <summary>
		/// Same pass-through pattern as SslLoopDataCollection, typed for blocks. Its indexer throws
		/// IndexOutOfRangeException for indices outside 0..Count-1.
		/// </summary>
		public class SslBlockDataCollection : System.Collections.CollectionBase{
			public int Add(SslBlockData sslBlockData){
				return InnerList.Add(sslBlockData);
			}
			public void AddRange(SslBlockData[] sslBlockDataArray){
				InnerList.AddRange(sslBlockDataArray);
			}
			public bool Contains(SslBlockData sslBlockData){
				return InnerList.Contains(sslBlockData);
			}
			public void CopyTo(SslBlockData[] array, int index){
				InnerList.CopyTo(array, index);
			}
			public int IndexOf(SslBlockData sslBlockData){
				return InnerList.IndexOf(sslBlockData);
			}
			public void Insert(int index, SslBlockData sslBlockData){
				InnerList.Insert(index, sslBlockData);
			}
			public void Remove(SslBlockData sslBlockData){
				InnerList.Remove(sslBlockData);
			}
			#region Indexer
			public SslBlockData this[int index]{
				get{
					if(index<0 || index>=InnerList.Count){
						throw new IndexOutOfRangeException();
					}
					return (SslBlockData)InnerList[index];
				}
				set{
					if(index<0 || index>=InnerList.Count){
						throw new IndexOutOfRangeException();
					}
					InnerList[index] = value;
				}
			}
			#endregion
		}
		#endregion
		#region SslFaceDataCollection
		/// <summary>
		/// Same pattern for faces. The bounds and lookup methods index it with faceNumber-1, so a
		/// face number of 0 or above Count reaches this indexer's exception.
		/// </summary>
		public class SslFaceDataCollection : System.Collections.CollectionBase{
			public int Add(SslFaceData sslFaceData){
				return InnerList.Add(sslFaceData);
			}
			public void AddRange(SslFaceData[] sslFaceDataArray){
				InnerList.AddRange(sslFaceDataArray);
			}
			public bool Contains(SslFaceData sslFaceData){
				return InnerList.Contains(sslFaceData);
			}
			public void CopyTo(SslFaceData[] array, int index){
				InnerList.CopyTo(array, index);
			}
			public int IndexOf(SslFaceData sslFaceData){
				return InnerList.IndexOf(sslFaceData);
			}
			public void Insert(int index, SslFaceData sslFaceData){
				InnerList.Insert(index, sslFaceData);
			}
			public void Remove(SslFaceData sslFaceData){
				InnerList.Remove(sslFaceData);
			}
			#region Indexer
			public SslFaceData this[int index]{
				get{
					if(index<0 || index>=InnerList.Count){
						throw new IndexOutOfRangeException();
					}
					return (SslFaceData)InnerList[index];
				}
				set{
					if(index<0 || index>=InnerList.Count){
						throw new IndexOutOfRangeException();
					}
					InnerList[index] = value;
				}
			}
			#endregion
		}
		#endregion
	}
}

/*
 * Holds one alignment row that links an ECP component's bounding box to an SSL boundary, a
 * coordinate point and a solid node, along with the configuration numbering it allows. The
 * acoustic channel's AlignmentData returns arrays of these rows.
 */
namespace Obmenix.Mems.Libraries.Data.Ecp {
    public struct GeometryAlignmentTableData {
        public EcpComponentType ComponentType;      // 変換対象のECPコンポーネントパラメータの種類
        public int BoxNumber;       // 外接箱識別番号（0～）                
        public int BoundaryNumber;  // SslBoundaryでの識別番号（0～）  ※ 0は必須要素
        public int AlignmentNumber; // 座標点の通し番号（0～）               
        public int NodeNumber;      // 立体ノードの識別番号（0～）            
        public ConfigurationNumberType ConfigNumberType; // 混在を許す構成数の指定

        /// <summary>
        /// Assigns every field. Because this is a struct with public fields, a copy made by
        /// assignment can be changed without affecting the original.
        /// </summary>
        public GeometryAlignmentTableData(EcpComponentType componentType, int boxNumber, int boundaryNumber, int alignmentNumber, int nodeNumber, ConfigurationNumberType configNumberType) {
            this.ComponentType = componentType;
            this.BoxNumber = boxNumber;               
            this.BoundaryNumber = boundaryNumber;
            this.AlignmentNumber = alignmentNumber;
            this.NodeNumber = nodeNumber;
            this.ConfigNumberType = configNumberType;
        }
    }
}

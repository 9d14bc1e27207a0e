/*
 * Holds one placed component: a name, CAD file name, comment, type, rotate/flip setting, alignment
 * entries and an optional parameter object that carries its geometry. Every setter raises Changed
 * only when the stored value differs, while changes made inside the attached parameter are relayed
 * separately through ChangedParameter. Once a parameter is attached it decides the component type,
 * and the type setters stop having any effect. Static helpers map component types and rotate/flip
 * settings to and from fixed Japanese display strings, and the string-valued properties read and
 * write through them.
 */
using System;
using Obmenix.Mems.Libraries.Geometry;
using Obmenix.Mems.Libraries.Geometry.Geometry3D;

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    public class EcpComponent
    {
        /// <summary>
        /// Raised by this component's own setters through OnChanged.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Relays the attached parameter's Changed event; the sender passed on is the parameter,
        /// not this component.
        /// </summary>
        public event EventHandler ChangedParameter;

        /// <summary>
        /// Both constructors create the alignment collection, so AlignmentInformations is never
        /// null.
        /// </summary>
        public EcpComponent()
        {
            _alignmentInformations = new ComponentAlignmentInfoCollection();
        }

        public EcpComponent(string name)
        {
            _name = name;
            _alignmentInformations = new ComponentAlignmentInfoCollection();
        }

        /// <summary>
        /// Returns the display text for a type, or an empty string for any type not listed, such as
        /// None; StringToComponentType maps each of these texts back, so None round-trips through
        /// the empty string.
        /// </summary>
        public static string ComponentTypeToString(EcpComponentType componentType)
        {
            switch (componentType)
            {
                case EcpComponentType.Anchor:
                    return "アンカー";
                case EcpComponentType.BeamSpring:
                    return "梁バネ";
                case EcpComponentType.DoubleFoldedSpring1:
                    return "ＤＦバネ１";
                case EcpComponentType.DoubleFoldedSpring2:
                    return "ＤＦバネ２";
                case EcpComponentType.ElectrostaticParallelMonotony:
                    return "静電平行平板";
                case EcpComponentType.MagneticDrivingBeam:
                    return "磁気駆動梁";
                case EcpComponentType.OTypeSpring:
                    return "Ｏ型バネ";
                case EcpComponentType.PiezoelectricDrivingBeam:
                    return "圧電駆動梁";
                case EcpComponentType.RigidBodyFrame:
                    return "剛体フレーム";
                case EcpComponentType.RigidBodyPlate:
                    return "剛体平板";

                case EcpComponentType.AcousticActuator:
                    return "音響平行平板";
                case EcpComponentType.AcousticChannel:
                    return "穴あき管路";
                case EcpComponentType.AcousticContainer:
                    return "空洞";
                case EcpComponentType.AcousticPipe:
                    return "細管";
                case EcpComponentType.TwoTerminalComb:
                    return "２端子櫛歯";
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the display text for a rotate/flip setting; any setting not listed, including
        /// RotateNoneFlipNone, reaches the fallback text after the switch, which
        /// StringToRotateFlipType maps back to RotateNoneFlipNone.
        /// </summary>
        public static string RotateFlipTypeToString(GeometricRotateFlipType rotateFlipType)
        {
            switch (rotateFlipType)
            {
                case GeometricRotateFlipType.Rotate90FlipNone:
                    return "左90度回転";
                case GeometricRotateFlipType.Rotate270FlipNone:
                    return "右90度回転";
                case GeometricRotateFlipType.Rotate180FlipNone:
                    return "180度回転";
                case GeometricRotateFlipType.RotateNoneFlipY:
                    return "Y 軸反転";
                case GeometricRotateFlipType.RotateNoneFlipX:
                    return "X 軸反転";
                case GeometricRotateFlipType.Rotate90FlipY:
                    return "Y 軸反転 + 左90度回転";
                case GeometricRotateFlipType.Rotate90FlipX:
                    return "X 軸反転 + 左90度回転";
                default:
                    break;
            }
            return "無し";
        }

        /// <summary>
        /// Inverse of ComponentTypeToString: only an exact match on the display text is recognised,
        /// and any other text, including an empty string or null, yields None.
        /// </summary>
        public static EcpComponentType StringToComponentType(string textComponentType)
        {
            switch (textComponentType)
            {
                case "アンカー":
                    return EcpComponentType.Anchor;
                case "梁バネ":
                    return EcpComponentType.BeamSpring;
                case "ＤＦバネ１":
                    return EcpComponentType.DoubleFoldedSpring1;
                case "ＤＦバネ２":
                    return EcpComponentType.DoubleFoldedSpring2;
                case "静電平行平板":
                    return EcpComponentType.ElectrostaticParallelMonotony;
                case "磁気駆動梁":
                    return EcpComponentType.MagneticDrivingBeam;
                case "Ｏ型バネ":
                    return EcpComponentType.OTypeSpring;
                case "圧電駆動梁":
                    return EcpComponentType.PiezoelectricDrivingBeam;
                case "剛体フレーム":
                    return EcpComponentType.RigidBodyFrame;
                case "剛体平板":
                    return EcpComponentType.RigidBodyPlate;

                case "音響平行平板":
                    return EcpComponentType.AcousticActuator;
                case "穴あき管路":
                    return EcpComponentType.AcousticChannel;
                case "空洞":
                    return EcpComponentType.AcousticContainer;
                case "細管":
                    return EcpComponentType.AcousticPipe;
                case "２端子櫛歯":
                    return EcpComponentType.TwoTerminalComb;
                default:
                    break;
            }
            return EcpComponentType.None;
        }

        /// <summary>
        /// Inverse of RotateFlipTypeToString; text matching no case, including the fallback text,
        /// gives RotateNoneFlipNone.
        /// </summary>
        public static GeometricRotateFlipType StringToRotateFlipType(string textRotateFlipType)
        {
            switch (textRotateFlipType)
            {
                case "左90度回転":
                    return GeometricRotateFlipType.Rotate90FlipNone;
                case "右90度回転":
                    return GeometricRotateFlipType.Rotate270FlipNone;
                case "180度回転":
                    return GeometricRotateFlipType.Rotate180FlipNone;
                case "Y 軸反転":
                    return GeometricRotateFlipType.RotateNoneFlipY;
                case "X 軸反転":
                    return GeometricRotateFlipType.RotateNoneFlipX;
                case "Y 軸反転 + 左90度回転":
                    return GeometricRotateFlipType.Rotate90FlipY;
                case "X 軸反転 + 左90度回転":
                    return GeometricRotateFlipType.Rotate90FlipX;
                default:
                    break;
            }
            return GeometricRotateFlipType.RotateNoneFlipNone;
        }

        /// <summary>
        /// Builds a new component with the same name and copies the other settings through the
        /// public setters; the new object has no subscribers yet, so the Changed events raised here
        /// reach no one.
        /// </summary>
        public virtual EcpComponent Copy()
        {
            EcpComponent result = new EcpComponent(_name);

            result.CadFileName = _cadFileName;
            result.Comment = _comment;
            // ComponentType is set before ComponentParameter, and the parameter setter then
            // overwrites the stored type with the parameter's own type whenever a parameter is
            // present.
            result.ComponentType = _componentType;
            // The parameter is duplicated through its virtual Copy, so the copy gets its own
            // parameter object and its own Changed subscription to it.
            result.ComponentParameter = _componentParameter == null ? null : _componentParameter.Copy();
            result.RotateFlipType = _rotateFlipType;
            // The copy has a separate collection, but each entry added to it is the same entry
            // held here.
            foreach (ComponentAlignmentInfo info in _alignmentInformations)
            {
                result._alignmentInformations.Add(info);
            }

            return result;
        }

        #region 各種プロパティ
        /// <summary>
        /// Exposes the live collection; adding to or removing from it does not raise Changed.
        /// </summary>
        public ComponentAlignmentInfoCollection AlignmentInformations
        {
            get { return _alignmentInformations; }
        }

        /// <summary>
        /// Extent of the attached parameter's geometry, transformed by the rotate/flip setting;
        /// Empty when no parameter is attached.
        /// </summary>
        public BoundingBox3d Bounds
        {
            get
            {
                if (_componentParameter == null)
                {
                    return BoundingBox3d.Empty;
                }

                BoundingBox3d result = _componentParameter.Bounds;

                // For RotateNoneFlipNone the transform is skipped and the parameter's own bounds
                // are returned as they are.
                if (_rotateFlipType != GeometricRotateFlipType.RotateNoneFlipNone)
                {
                    result = BoundingBox3d.RotateFlip(result, _rotateFlipType, false);
                }

                return result;
            }
        }

        public string CadFileName
        {
            get { return _cadFileName; }
            set
            {
                if (value != _cadFileName)
                {
                    _cadFileName = value;
                    OnChanged();
                }
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                if (value != _comment)
                {
                    _comment = value;
                    OnChanged();
                }
            }
        }

        public EcpComponentParameter ComponentParameter
        {
            get { return _componentParameter; }
            set
            {
                // This != is the value-based operator of EcpComponentParameter, so assigning a
                // different object that is equal in value to the current one is ignored, and the
                // old instance and its subscription stay in place.
                if (value != _componentParameter)
                {
                    // The old parameter is unsubscribed first so that its later changes no longer
                    // reach ChangedParameter.
                    if (_componentParameter != null)
                    {
                        _componentParameter.Changed -= OnChangedParameter;
                    }

                    _componentParameter = value;

                    if (_componentParameter != null)
                    {
                        // Caching the parameter's type keeps it as the component type if the
                        // parameter is later set to null.
                        _componentType = _componentParameter.ComponentType;
                        _componentParameter.Changed += OnChangedParameter;
                    }

                    OnChanged();
                }
            }
        }

        /// <summary>
        /// While a parameter is attached the getter reads the parameter's type and the setter does
        /// nothing, not even raise Changed.
        /// </summary>
        public EcpComponentType ComponentType
        {
            get
            {
                if (_componentParameter == null)
                {
                    return _componentType;
                }
                else
                {
                    return _componentParameter.ComponentType;
                }
            }
            set
            {
                if (_componentParameter == null)
                {
                    if (value != _componentType)
                    {
                        _componentType = value;
                        OnChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Reads via the display text of ComponentType; writing unknown text stores None, and, as
        /// with ComponentType, writing has no effect while a parameter is attached.
        /// </summary>
        public string ComponentTypeString
        {
            get { return ComponentTypeToString(ComponentType); }
            set
            {
                if (_componentParameter == null)
                {
                    if (value != this.ComponentTypeString)
                    {
                        _componentType = StringToComponentType(value);
                        OnChanged();
                    }
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    OnChanged();
                }
            }
        }

        public GeometricRotateFlipType RotateFlipType
        {
            get { return _rotateFlipType; }
            set
            {
                if (value != _rotateFlipType)
                {
                    _rotateFlipType = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Numeric form of the rotate/flip setting, exposed as the enum's uint value.
        /// </summary>
        public uint RotateFlipCode
        {
            get
            {
                return (uint)_rotateFlipType;
            }
            set
            {
                // Only a code that differs from the current one goes on; any code not matched
                // below is stored as RotateNoneFlipNone, and Changed is raised even when that
                // leaves the setting as it was.
                if (value == this.RotateFlipCode)
                {
                    return;
                }

                switch (value)
                {
                    case (uint)GeometricRotateFlipType.Rotate90FlipNone:
                        _rotateFlipType = GeometricRotateFlipType.Rotate90FlipNone;
                        break;
                    case (uint)GeometricRotateFlipType.Rotate270FlipNone:
                        _rotateFlipType = GeometricRotateFlipType.Rotate270FlipNone;
                        break;
                    case (uint)GeometricRotateFlipType.Rotate180FlipNone:
                        _rotateFlipType = GeometricRotateFlipType.Rotate180FlipNone;
                        break;
                    case (uint)GeometricRotateFlipType.RotateNoneFlipY:
                        _rotateFlipType = GeometricRotateFlipType.RotateNoneFlipY;
                        break;
                    case (uint)GeometricRotateFlipType.RotateNoneFlipX:
                        _rotateFlipType = GeometricRotateFlipType.RotateNoneFlipX;
                        break;
                    case (uint)GeometricRotateFlipType.Rotate90FlipY:
                        _rotateFlipType = GeometricRotateFlipType.Rotate90FlipY;
                        break;
                    case (uint)GeometricRotateFlipType.Rotate90FlipX:
                        _rotateFlipType = GeometricRotateFlipType.Rotate90FlipX;
                        break;
                    default:
                        _rotateFlipType = GeometricRotateFlipType.RotateNoneFlipNone;
                        break;
                }
                OnChanged();
            }
        }

        /// <summary>
        /// Writes go through StringToRotateFlipType, so unrecognised text resets the setting to
        /// RotateNoneFlipNone.
        /// </summary>
        public string RotateFlipString
        {
            get { return RotateFlipTypeToString(_rotateFlipType); }
            set
            {
                if (value != this.RotateFlipString)
                {
                    _rotateFlipType = StringToRotateFlipType(value);
                    OnChanged();
                }
            }
        }
        #endregion

        #region 各種フィールド
        protected GeometricRotateFlipType _rotateFlipType;
        /// <summary>
        /// Null until a parameter is assigned; the ComponentParameter setter keeps the Changed
        /// subscription in step with this field.
        /// </summary>
        protected EcpComponentParameter _componentParameter;
        protected ComponentAlignmentInfoCollection _alignmentInformations;

        /// <summary>
        /// The string fields start empty rather than null.
        /// </summary>
        protected string _cadFileName = string.Empty;
        protected string _name = string.Empty;
        /// <summary>
        /// Used as the type only while no parameter is attached; otherwise it holds the last
        /// attached parameter's type.
        /// </summary>
        protected EcpComponentType _componentType = EcpComponentType.None;
        protected string _comment = string.Empty;
        #endregion

        /// <summary>
        /// The null check means raising the event with no handler attached does nothing instead of
        /// throwing.
        /// </summary>
        protected virtual void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Attached to the parameter's Changed event by the ComponentParameter setter.
        /// </summary>
        protected virtual void OnChangedParameter(object sender, EventArgs e)
        {
            if (ChangedParameter != null)
            {
                ChangedParameter(sender, e);
            }
        }
    }
}

namespace Obmenix.Mems.Libraries.Data.Ecp
{
    /// <summary>
    /// Represents the component type of <see cref="IEcpComponent"/>.
    /// </summary>
    public enum EcpComponentType
    {
        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as TwoTerminalComb type.
        /// </summary>
        TwoTerminalComb,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as Anchor type.
        /// </summary>
        Anchor,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as BeamSpring type.
        /// </summary>
        BeamSpring,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as OTypeSpring type.
        /// </summary>
        OTypeSpring,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as DoubleFoldedSpring1 type.
        /// </summary>
        DoubleFoldedSpring1,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as DoubleFoldedSpring2 type.
        /// </summary>
        DoubleFoldedSpring2,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as RigidBodyPlate type.
        /// </summary>
        RigidBodyPlate,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as RigidBodyFrame type.
        /// </summary>
        RigidBodyFrame,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as ElectrostaticParallelMonotony type.
        /// </summary>
        ElectrostaticParallelMonotony,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as PiezoelectricDrivingBeam type.
        /// </summary>
        PiezoelectricDrivingBeam,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as MagneticDrivingBeam type.
        /// </summary>
        MagneticDrivingBeam,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as AcousticActuator type.
        /// </summary>
        AcousticActuator,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as AcousticChannel type.
        /// </summary>
        AcousticChannel,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as AcousticContainer type.
        /// </summary>
        AcousticContainer,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has as AcousticPipe type.
        /// </summary>
        AcousticPipe,

        /// <summary>
        /// Indicates that <seealso cref="IEcpComponent"/> has no type.
        /// </summary>
        None,
    }
}

/*
 * Declares the enums for device dialog results, device and assay states, and heater sources of an
 * exception. None sets explicit values, so each member's number follows its declaration order from
 * zero, and reordering changes those numbers.
 */
namespace measure
{
    public enum DeviceClick
    {
        ok,
        cancel,
        export,
        none,
        timeout
    }

    public enum DeviceStatus
    {
        UNCONNECTED,
        INITIALIZING,
        HEATING,
        STANDBY,
        STARTING,
        RUNNING,
        CLEANING,
        STOPPING,
        IDLE,
        ERROR,
        SERVICE,
        CANCELLED
    }

    public enum DeviceAssayStatus
    {
        idle,
        running,
        stopping
    }

    public enum ExceptionGeneratedHeater
    {
        Block1,
        Block2,
        Block3,
        Peltier,
        Measurement,
        Sealer,
        Chassis,
        Unknown,
        None
    }
}

namespace RiftDotNet
{
    internal interface IMessage
    {
        OVR.MessageType Type { get; }
    }
}

namespace RiftDotNet.x64
{
    /// <summary>
    /// The managed object that a native message handler's GCHandle points at.
    /// </summary>
    internal class MessageHandlerImpl { }

    internal struct MessageHandler { }

    internal struct Log4Net { }

    /// <summary>
    /// Each wrapper copies its native message when it is built; the native memory is not kept.
    /// </summary>
    internal unsafe class MessageBodyFrame : RiftDotNet.IMessage
    {
        internal MessageBodyFrame(OVR.MessageBodyFrame* message)
        {
            Type = (OVR.MessageType)message->Base.Type;
            Acceleration = message->Acceleration;
            RotationRate = message->RotationRate;
            MagneticField = message->MagneticField;
            Temperature = message->Temperature;
            TimeDelta = message->TimeDelta;
        }

        public OVR.MessageType Type { get; }
        internal System.Numerics.Vector3 Acceleration { get; }
        internal System.Numerics.Vector3 RotationRate { get; }
        internal System.Numerics.Vector3 MagneticField { get; }
        internal float Temperature { get; }
        internal float TimeDelta { get; }
    }

    /// <summary>
    /// Serves both DeviceAdded and DeviceRemoved; Type tells which.
    /// </summary>
    internal unsafe class MessageDeviceStatus : RiftDotNet.IMessage
    {
        internal MessageDeviceStatus(OVR.MessageDeviceStatus* message)
        {
            Type = (OVR.MessageType)message->Base.Type;
            Handle = message->Handle;
        }

        public OVR.MessageType Type { get; }
        internal OVR.DeviceHandle Handle { get; }
    }

    internal unsafe class MessageLatencyTestSamples : RiftDotNet.IMessage
    {
        internal MessageLatencyTestSamples(OVR.MessageLatencyTestSamples* message)
        {
            Type = (OVR.MessageType)message->Base.Type;
            Samples = new OVR.Color[message->Samples.Size];
            for (ulong i = 0; i < message->Samples.Size; i++)
            {
                Samples[i] = *Module1.GetColorAt(&message->Samples, i);
            }
        }

        public OVR.MessageType Type { get; }
        internal OVR.Color[] Samples { get; }
    }

    internal unsafe class MessageLatencyTestColorDetected : RiftDotNet.IMessage
    {
        internal MessageLatencyTestColorDetected(OVR.MessageLatencyTestColorDetected* message)
        {
            Type = (OVR.MessageType)message->Base.Type;
            Elapsed = message->Elapsed;
            DetectedValue = message->DetectedValue;
            TargetValue = message->TargetValue;
        }

        public OVR.MessageType Type { get; }
        internal double Elapsed { get; }
        internal OVR.Color DetectedValue { get; }
        internal OVR.Color TargetValue { get; }
    }

    internal unsafe class MessageLatencyTestStarted : RiftDotNet.IMessage
    {
        internal MessageLatencyTestStarted(OVR.MessageLatencyTestStarted* message)
        {
            Type = (OVR.MessageType)message->Base.Type;
            TargetValue = message->TargetValue;
        }

        public OVR.MessageType Type { get; }
        internal OVR.Color TargetValue { get; }
    }

    internal unsafe class MessageLatencyTestButton : RiftDotNet.IMessage
    {
        internal MessageLatencyTestButton(OVR.MessageLatencyTestButton* message)
        {
            Type = (OVR.MessageType)message->Base.Type;
        }

        public OVR.MessageType Type { get; }
    }
}

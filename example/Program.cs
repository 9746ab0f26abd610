// Plays the caller's part: starts the module, turns two native messages into managed ones and
// takes a native lock. The module's teardown runs at process exit.
unsafe
{
    // The first use of Module1 runs its start-up.
    System.Console.WriteLine($"modules: {Module1.moduleCount}, exit lists: {Module1.onExitBegin != null}, {Module1.__onexitbegin_app_domain != null}");

    OVR.MessageBodyFrame frame = default;
    frame.Base.Type = (int)OVR.MessageType.BodyFrame;
    frame.Acceleration = new System.Numerics.Vector3(0.1f, -9.8f, 0.2f);
    frame.RotationRate = new System.Numerics.Vector3(0.01f, 0.02f, 0.03f);
    frame.MagneticField = new System.Numerics.Vector3(0.3f, 0.1f, -0.4f);
    frame.Temperature = 31.5f;
    frame.TimeDelta = 0.001f;
    var body = (RiftDotNet.x64.MessageBodyFrame)Module1.CreateMessage(null, (OVR.Message*)&frame);
    System.Console.WriteLine($"{body.Type}: acceleration {body.Acceleration}, rotation {body.RotationRate}, magnetic field {body.MagneticField}, {body.Temperature} C, {body.TimeDelta} s");

    OVR.MessageDeviceStatus removed = default;
    removed.Base.Type = (int)OVR.MessageType.DeviceRemoved;
    removed.Handle.Record = (void*)0x1000;
    var status = (RiftDotNet.x64.MessageDeviceStatus)Module1.CreateMessage(null, (OVR.Message*)&removed);
    System.Console.WriteLine($"{status.Type}: device record 0x{(long)status.Handle.Record:x}");

    OVR.Lock nativeLock = default;
    OVR.Lock.Locker locker;
    Module1.EnterLocker(&locker, &nativeLock);
    System.Console.WriteLine("lock taken");
    Module1.LeaveLockerCritical(&locker);
    System.Console.WriteLine("lock left");
}

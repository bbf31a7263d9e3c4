using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ServiceModel;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;

using BrimerelFisher.Foundation.Configuration;
using System.Security.Permissions;


namespace BrimerelFisher.Foundation.Acquisition
{
    //
    // Event arguments objects
    //
	#region ServiceStateEventArgs
	public class ServiceStateEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceStateEventArgs"/> class.
		/// </summary>
		/// <param name="serviceStateEvent">The service state event.</param>
		public ServiceStateEventArgs(ServiceStateEvent serviceStateEvent)
		{
			ServiceStateEvent = serviceStateEvent;
		}

		/// <summary>
		/// Gets the service state event.
		/// </summary>
		/// <value>The service state event.</value>
		public ServiceStateEvent ServiceStateEvent { get; private set; }
	}
	#endregion
    #region InstrumentEventArgs
	/// <summary>
	/// Base for every per-instrument event argument; the name is stored as given, null included,
	/// and cannot change after construction.
	/// </summary>
	public class InstrumentEventArgs : EventArgs
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="InstrumentEventArgs"/> class.
		/// </summary>
		/// <param name="instrumentName">Name of the instrument.</param>
		public InstrumentEventArgs(String instrumentName)
        {
            InstrumentName = instrumentName;
        }

		/// <summary>
		/// Gets the name of the instrument.
		/// </summary>
		/// <value>The name of the instrument.</value>
		public String InstrumentName { get; private set; }
    }
	#endregion
    #region SequenceEventArgs
	public class SequenceEventArgs : InstrumentEventArgs
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="SequenceEventArgs"/> class.
		/// </summary>
		/// <param name="instrumentName">Name of the instrument.</param>
		/// <param name="sequenceId">The sequence id.</param>
		public SequenceEventArgs(String instrumentName, Guid sequenceId) : base(instrumentName)
        {
            this.SequenceId = sequenceId;
        }

		/// <summary>
		/// Gets the sequence id.
		/// </summary>
		/// <value>The sequence id.</value>
		public Guid SequenceId { get; private set; }
    }
    #endregion
    #region RunEventEventArgs
    public class RunEventEventArgs : InstrumentEventArgs
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="RunEventEventArgs"/> class.
		/// </summary>
		/// <param name="instrumentName">Name of the instrument.</param>
		/// <param name="runEvent">The run event.</param>
		public RunEventEventArgs(String instrumentName, RunEventInfo runEvent) : base(instrumentName)
        {
            this.RunEvent = runEvent;
        }

		/// <summary>
		/// Gets the run event.
		/// </summary>
		/// <value>The run event.</value>
		public RunEventInfo RunEvent { get; private set; }
    }
    #endregion

    #region RunStateEventArgs
    public class RunStateEventArgs : InstrumentEventArgs
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="RunStateEventArgs"/> class.
		/// </summary>
		/// <param name="instrumentName">Name of the instrument.</param>
		/// <param name="runState">State of the run.</param>
		public RunStateEventArgs(String instrumentName, RunStateInfo runState) : base(instrumentName)
        {
            this.RunState = runState;
        }

		/// <summary>
		/// Gets the state of the run.
		/// </summary>
		/// <value>The state of the run.</value>
		public RunStateInfo RunState { get; private set; }
    }
	#endregion

    #region DeviceStatusEventArgs
    public class DeviceStatusEventArgs : InstrumentEventArgs
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceStatusEventArgs"/> class.
		/// </summary>
		/// <param name="instrumentName">Name of the instrument.</param>
		/// <param name="deviceStatus">The device status.</param>
		public DeviceStatusEventArgs(String instrumentName, DeviceStatusInfo deviceStatus) : base(instrumentName)
        {
            this.DeviceStatus = deviceStatus;
        }

		/// <summary>
		/// Gets the device status.
		/// </summary>
		/// <value>The device status.</value>
		public DeviceStatusInfo DeviceStatus { get; private set; }
    }
	#endregion
    #region DeviceEventArgs
	/// <summary>
	/// Built once per device event and handed to the thread that raises DeviceEventRaised, so it
	/// stays read-only after construction.
	/// </summary>
	public class DeviceEventArgs : InstrumentEventArgs
    {
		public DeviceEventArgs(String instrumentName, DeviceEventInfo deviceEventInfo) : base(instrumentName)
        {
            DeviceEvent = deviceEventInfo;
        }

        public DeviceEventInfo DeviceEvent { get; private set; }
    }
    #endregion

    #region AcquisitionMonitor
    /// <summary>
    /// Listens to events form the Acquisition server.
    /// </summary>
    public class AcquisitionMonitor
	{
		#region event registration
        /// <summary>
        /// Raised when the configuration changed.
        /// </summary>
        public event EventHandler ConfigurationChanged;

        /// <summary>
        /// Raised when the list of sequences changed.
        /// </summary>
        public event EventHandler<InstrumentEventArgs> SequenceListChanged;

        /// <summary>
        /// Raised when a sequence has been changed.
        /// </summary>
        public event EventHandler<SequenceEventArgs> SequenceChanged;

        public event EventHandler<RunEventEventArgs> RunEventNotify;

        public event EventHandler<RunStateEventArgs> RunStateChanged;

        public event EventHandler<DeviceStatusEventArgs> DeviceStatusChanged;

        public event EventHandler<InstrumentEventArgs> Paused;

        public event EventHandler<InstrumentEventArgs> Resumed;
        /// <summary>
        /// Raised when the Acquisition Server changes state.
        /// </summary>
        public event EventHandler<ServiceStateEventArgs> ServiceStateChanged;
		public event EventHandler<DeviceEventArgs> DeviceEventRaised;
		#endregion

        /// <summary>
        /// Callback object the server holds through the remoting channel. Each IMonitor call
        /// arrives on a remoting thread and is forwarded to the matching On method of the owning
        /// monitor.
        /// </summary>
        private class Monitor : MarshalByRefObject, IMonitor
        {
            readonly AcquisitionMonitor _monitor;
            public Monitor(AcquisitionMonitor monitor)
            {
                _monitor = monitor;
            }

            void IMonitor.ConfigurationChanged()
            {
                _monitor.OnConfigurationChanged();
            }

            void IMonitor.SequenceListChanged(String instrumentName)
            {
                _monitor.OnSequenceListChanged(instrumentName);
            }

            void IMonitor.SequenceChanged(String instrumentName, Guid sequenceId)
            {
                _monitor.OnSequenceChanged(instrumentName, sequenceId);
            }

            void IMonitor.RunEventNotify(String instrumentName, RunEventInfo runEvent)
            {
                _monitor.OnRunEventNotify(instrumentName, runEvent);
            }

            void IMonitor.RunStateChanged(String instrumentName, RunStateInfo runState)
            {
                _monitor.OnRunStateChanged(instrumentName, runState);
            }

            void IMonitor.DeviceStatusChanged(String instrumentName, DeviceStatusInfo deviceStatus)
            {
                _monitor.OnDeviceStatusChanged(instrumentName, deviceStatus);
            }

            void IMonitor.Paused(String instrumentName)
            {
                _monitor.OnPaused(instrumentName);
            }

            void IMonitor.Resumed(String instrumentName)
            {
                _monitor.OnResumed(instrumentName);
            }

            void IMonitor.ServiceStateChanged(ServiceStateEvent serviceStateEvent)
            {
                _monitor.OnServiceStateChanged(serviceStateEvent);
            }

            void IMonitor.DeviceEventRaised(String instrumentName, DeviceEventInfo deviceEventInfo)
            {
                _monitor.OnDeviceEventRaised(instrumentName, deviceEventInfo);
            }

			/// <summary>
			/// Obtains a lifetime service object to control the lifetime policy for this instance.
			/// </summary>
			/// <returns>
			/// An object of type <see cref="T:System.Runtime.Remoting.Lifetime.ILease"/> used to control the lifetime policy for this instance. This is the current lifetime service object for this instance if one exists; otherwise, a new lifetime service object initialized to the value of the <see cref="P:System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseManagerPollTime"/> property.
			/// </returns>
			[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.Infrastructure)]
			public override object InitializeLifetimeService() {
				// A null lease means this object never expires, so the server can keep calling
				// back for as long as it stays registered; with a default lease the callbacks
				// would stop once the lease ran out.
				return null;
			}
        }

    	/// <summary>
    	/// Starts with a fresh Guid so the first device event is not taken for a repeat of the
    	/// previous one.
    	/// </summary>
    	Guid _lastDeviceEventInstance = Guid.NewGuid();
    	/// <summary>
    	/// Hands each device event to its own thread, keyed by that thread's managed id; an entry
    	/// lives only from creation of the thread until the thread reads it.
    	/// </summary>
    	readonly Dictionary<int, DeviceEventArgs> _deviceEvents = new Dictionary<int, DeviceEventArgs>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AcquisitionMonitor"/> class.
        /// </summary>
        public AcquisitionMonitor() : this(false)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="AcquisitionMonitor"/> class.
		/// </summary>
		/// <param name="useLocalHost">if set to <c>true</c> [use local host].</param>
		public AcquisitionMonitor(bool useLocalHost)
        {
            // Must be set before InitializeTcpPort, which reads it to pick the channel settings.
            _useLocalHost = useLocalHost;
            // The lock keeps a finalizer from changing SessionIds or unregistering the shared
            // channel while this monitor is set up.
            lock (SessionIds)
            {
                InitializeTcpPort();
                // The session is recorded only after the channel is up; if InitializeTcpPort
                // throws, no session id is added.
                _sessionId = Guid.NewGuid();
                SessionIds.Add(_sessionId);
            }
        }

        /// <summary>
        /// SessionIds is created here once per application domain, before any constructor or
        /// finalizer locks on it.
        /// </summary>
        static AcquisitionMonitor()
        {
            if (SessionIds == null)
            {
                SessionIds = new List<Guid>();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcquisitionMonitor"/> class.
        /// </summary>
        /// <param name="server">The server to monitor.</param>
        /// <param name="shouldThrowExceptionOnError">if set to <c>true</c> an exception is thrown when an error occurs.</param>
        public AcquisitionMonitor(IAcquisition server, bool shouldThrowExceptionOnError, bool useLocalHost)
        {
            _useLocalHost = useLocalHost;
            // Connect runs inside the lock, so a slow RegisterMonitor call delays every other
            // monitor being created or finalized.
            lock (SessionIds)
            {
                InitializeTcpPort();
                Connect(server, shouldThrowExceptionOnError);
                _sessionId = Guid.NewGuid();
                SessionIds.Add(_sessionId);
            }
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="AcquisitionMonitor"/> class.
		/// </summary>
		/// <param name="server"></param>
		/// <param name="shouldThrowExceptionOnError"></param>
        public AcquisitionMonitor(IAcquisition server, bool shouldThrowExceptionOnError) : this(server,shouldThrowExceptionOnError, false)
        {
           
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="AcquisitionMonitor"/> class.
        /// </summary>
        ~AcquisitionMonitor()
        {
            // Unregisters from the server first, then drops this session; the monitor finalized
            // last unregisters the channel shared by all instances.
            Disconnect();
            lock (SessionIds)
            {
                SessionIds.Remove(_sessionId);

                // A count of 0 means no live monitor still needs callbacks, so the shared channel
                // can go.
                if (SessionIds.Count == 0)
                {
                    UnInitializePort();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="AcquisitionMonitor"/> is connected.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // True only between a successful Connect and the next Disconnect.
                return (_server != null);
            }
        }

		/// <summary>
		/// Gets or sets the synchronizing object.
		/// </summary>
		public ISynchronizeInvoke SynchronizingObject { get; set; }

		public static void InitializePort()
        {
            
        }
        /// <summary>
        /// Creates the one TcpChannel shared by all monitors in the process. Only the first
        /// successful call does any work, so the first monitor's useLocalHost decides the channel
        /// for every later one.
        /// </summary>
        private void InitializeTcpPort()
        {
            if  ( ! _isPortInitialized )
            {
                // Port 0 lets the operating system pick a free port, which the server learns from
                // the callback object's reference. The localhost variant publishes "localhost" as
                // the machine name in its URIs.
                IDictionary props = _useLocalHost ? new ListDictionary{
                                            { "name", "TCP-AcqServerEvent"},
                                            { "port", 0},
                                            {"machineName", "localhost" }}
                                  : new ListDictionary {
                                            { "name", "TCP-AcqMonitor"},
                                            { "port", 0}};

                // The channel's "secure" setting and the ensureSecurity argument to
                // RegisterChannel both follow TurnoffImpersonation and must stay in step.
                if (!ConfigInfo.TurnoffImpersonation)
                {
                    props.Add("secure", true);
                    props.Add("tokenImpersonationLevel", "Impersonation");
                }
                
                // Incoming calls on this channel are deserialized at the Low type filter level, so
                // callback argument types must be deserializable at that level.
                var serverProvider = new BinaryServerFormatterSinkProvider
                                     {TypeFilterLevel = TypeFilterLevel.Low};

                _channel = new TcpChannel(props, null, serverProvider);

                try
                {
                    try
                    {
                        ChannelServices.RegisterChannel(_channel, !ConfigInfo.TurnoffImpersonation);
                    }
                    catch (RemotingException)
                    {
                        // This is most likely caused by a problem where the channel is deregistered and re-registered quickly, issue UE97 has some details.
                        // To avoid this problem we first unregister the channel and then retry. If the channel is not currently registered we get an exception
                        // which we ignore.
                        try
                        {
                            ChannelServices.UnregisterChannel(_channel);
                        }
                        catch (RemotingException)
                        {
                        }
                        // A second failure is not caught here and reaches the caller.
                        ChannelServices.RegisterChannel(_channel, !ConfigInfo.TurnoffImpersonation);
                    }

                    // Set only after registration succeeds, so a failed attempt leaves the next
                    // constructor to build and register a new channel.
                    _isPortInitialized = true;

                }
                catch (Exception)
                {
                    // Without the channel the server cannot call this monitor back, so the caller
                    // is told.
                    throw;
                }
            }
        }

        /// <summary>
        /// Called from the finalizer; any exception is swallowed because one escaping the finalizer
        /// thread would end the process. If unregistering fails, the flag stays set.
        /// </summary>
        private static void UnInitializePort()
        {
            if (_isPortInitialized)
            {
                try
                {
                    ChannelServices.UnregisterChannel(_channel);
                    _isPortInitialized = false;
                }
                catch (Exception)
                {
                   
                }
            }
        }

		/// <summary>
		/// Connects to the specified server.
		/// </summary>
		/// <param name="server">The server to connect to.</param>
		/// <param name="shouldThrowExceptionOnError">if set to <c>true</c> then throw exception if an error occurs while connecting to the given server.</param>
		/// <returns></returns>
        public bool Connect(IAcquisition server, bool shouldThrowExceptionOnError)
        {
            // A null server returns false and leaves any current connection in place.
            if (server == null)
            {
                return false;
            }
            // Only one server at a time holds a callback to this monitor; the old registration is
            // dropped before the new one is made.
            Disconnect();
            try
            {
                Monitor monitor = new Monitor(this);
                
                server.RegisterMonitor(monitor);
                
                // The fields are set only after RegisterMonitor succeeds, so after a failure
                // IsConnected is false.
                _server = server;
                
                _monitor = monitor;
            }
            catch (Exception)
            {
                
                if (shouldThrowExceptionOnError)
                {
                    throw;
                }
                // With shouldThrowExceptionOnError false, a failure to register shows only in the
                // return value.
                return false;
            }
            return true;
        }

		/// <summary>
		/// Disconnects this instance.
		/// </summary>
		public void Disconnect()
        {
            // Calling this again when already disconnected does nothing.
            if (_server == null)
            {
                return;
            }

            if (_monitor != null)
            {
                try
                {
                    // The server may already be gone; the error is ignored and the local
                    // connection is cleared anyway.
                    _server.UnregisterMonitor(_monitor);
                }
                catch (Exception)
                {
                   
                }
            }

            _server = null;
            _monitor = null;
        }

		/// <summary>
		/// Called when the configuration changed.
		/// </summary>
		protected void OnConfigurationChanged()
        {
            if (ConfigurationChanged != null)
            {
                EventArgs arg = EventArgs.Empty;
                // Handlers run on the calling remoting thread when there is no SynchronizingObject
                // or it is already on its own thread; otherwise BeginInvoke queues them without
                // waiting, so the server's callback returns before the handlers run. The other On
                // methods follow the same pattern.
                if (SynchronizingObject == null || !SynchronizingObject.InvokeRequired)
                {
                    ConfigurationChanged(this, arg);
                }
                else
                {
                    SynchronizingObject.BeginInvoke(ConfigurationChanged, new object[] {
                        this, arg
                    });
                }
            }
        }

		/// <summary>
		/// Called when the sequence list changed.
		/// </summary>
		/// <param name="instrumentName">Name of the instrument.</param>
		protected void OnSequenceListChanged(string instrumentName)
        {
            if (SequenceListChanged != null)
            {
                InstrumentEventArgs arg = new InstrumentEventArgs(instrumentName);
                if (SynchronizingObject == null || !SynchronizingObject.InvokeRequired)
                {
                    SequenceListChanged(this, arg);
                }
                else
                {
                    SynchronizingObject.BeginInvoke(SequenceListChanged, new object[] {
                        this, arg
                    });
                }
            }
        }

		/// <summary>
		/// Called when the sequence changed.
		/// </summary>
		/// <param name="instrumentName">Name of the instrument.</param>
		/// <param name="sequenceId">The sequence id.</param>
		protected void OnSequenceChanged(string instrumentName, Guid sequenceId)
        {
            if (SequenceChanged != null)
            {
                SequenceEventArgs arg = new SequenceEventArgs(instrumentName, sequenceId);
                if (SynchronizingObject == null || !SynchronizingObject.InvokeRequired)
                {
                    SequenceChanged(this, arg);
                }
                else
                {
                    SynchronizingObject.BeginInvoke(SequenceChanged, new object[] {
                        this, arg
                    });
                }
            }
        }

        /// <summary>
        /// Raises RunEventNotify with the instrument name and run event sent by the server.
        /// </summary>
        protected void OnRunEventNotify(string instrumentName, RunEventInfo runEvent)
        {
            if (RunEventNotify != null)
            {
                RunEventEventArgs arg = new RunEventEventArgs(instrumentName, runEvent);
                if (SynchronizingObject == null || !SynchronizingObject.InvokeRequired)
                {
                    RunEventNotify(this, arg);
                }
                else
                {
                    SynchronizingObject.BeginInvoke(RunEventNotify, new object[] {
                        this, arg
                    });
                }
            }
        }

        /// <summary>
        /// Raises RunStateChanged for one instrument.
        /// </summary>
        protected void OnRunStateChanged(string instrumentName, RunStateInfo runState)
        {
            if (RunStateChanged != null)
            {
                RunStateEventArgs arg = new RunStateEventArgs(instrumentName, runState);
                if (SynchronizingObject == null || !SynchronizingObject.InvokeRequired)
                {
                    RunStateChanged(this, arg);
                }
                else
                {
                    SynchronizingObject.BeginInvoke(RunStateChanged, new object[] {
                        this, arg
                    });
                }
            }
        }

        protected void OnDeviceEventRaised(string instrumentName, DeviceEventInfo deviceEventInfo)
        {
            // Without subscribers the event is dropped before any duplicate tracking, so
            // _lastDeviceEventInstance is not updated.
            if (DeviceEventRaised == null)
            {
                return;
            }

			// It's possible two devices will raise events at the same time, causing problems when keeping track
			// of the state needed for the DeviceEventRaisedThreadProc to work.  To address that here we are 
			// generating a new thread for each event and keeping track of the event args in a dictionary keyed by the
			// managed thread ID.

			Thread thread;

			lock (this)
			{
				// Only a repeat of the immediately previous InstanceId is dropped; instance ids A,
				// B, A are all delivered.
				if (_lastDeviceEventInstance == deviceEventInfo.InstanceId)
				{
					return;
				}

				_lastDeviceEventInstance = deviceEventInfo.InstanceId;
			}

	        // The thread is created before its arguments are stored so its managed id can serve as
	        // the key, and started only afterwards so the thread proc always finds its entry.
	        thread = new Thread(DeviceEventRaisedThreadProc);

			lock (_deviceEvents)
			{
				var args = new DeviceEventArgs(instrumentName, deviceEventInfo);

		        // A managed id can be reused after an earlier thread has ended; overwriting avoids
		        // the exception Add throws on a duplicate key.
		        if (_deviceEvents.ContainsKey(thread.ManagedThreadId))
		        {
			        _deviceEvents[thread.ManagedThreadId] = args;
		        }
		        else
		        {
			        _deviceEvents.Add(thread.ManagedThreadId, args);
		        }
			}

			// A new Thread is a foreground thread by default, so a running handler keeps the
			// process alive until it returns.
			thread.Start();
        }

	    private void DeviceEventRaisedThreadProc()
	    {
			DeviceEventArgs args = null;

			lock (_deviceEvents)
			{
				if (_deviceEvents.ContainsKey(Thread.CurrentThread.ManagedThreadId))
				{
					args = _deviceEvents[Thread.CurrentThread.ManagedThreadId];
					_deviceEvents.Remove(Thread.CurrentThread.ManagedThreadId);
				}
			}

			// Read once, since the last subscriber may detach while this thread runs.
			var handler = DeviceEventRaised;
			if(args != null && handler != null)
			{
				// Handlers run on this new thread, never through SynchronizingObject, and two
				// device events may reach them in either order.
				handler(this, args);
		    }
	    }

        /// <summary>
        /// Raises DeviceStatusChanged for one instrument.
        /// </summary>
        protected void OnDeviceStatusChanged(string instrumentName, DeviceStatusInfo deviceStatus)
        {
            if (DeviceStatusChanged != null)
            {
                DeviceStatusEventArgs arg = new DeviceStatusEventArgs(instrumentName, deviceStatus);
                if (SynchronizingObject == null || !SynchronizingObject.InvokeRequired)
                {
                    DeviceStatusChanged(this, arg);
                }
                else
                {
                    SynchronizingObject.BeginInvoke(DeviceStatusChanged, new object[] {
                        this, arg
                    });
                }
            }
        }

        /// <summary>
        /// Raises Paused for one instrument; OnResumed mirrors it.
        /// </summary>
        protected void OnPaused(string instrumentName)
        {
            if (Paused != null)
            {
                InstrumentEventArgs arg = new InstrumentEventArgs(instrumentName);
                if (SynchronizingObject == null || !SynchronizingObject.InvokeRequired)
                {
                    Paused(this, arg);
                }
                else
                {
                    SynchronizingObject.BeginInvoke(Paused, new object[] {
                        this, arg
                    });
                }
            }
        }

        protected void OnResumed(string instrumentName)
        {
            if (Resumed != null)
            {
                InstrumentEventArgs arg = new InstrumentEventArgs(instrumentName);
                if (SynchronizingObject == null || !SynchronizingObject.InvokeRequired)
                {
                    Resumed(this, arg);
                }
                else
                {
                    SynchronizingObject.BeginInvoke(Resumed, new object[] {
                        this, arg
                    });
                }
            }
        }

		protected void OnServiceStateChanged(ServiceStateEvent serviceStateEvent)
		{
			if (ServiceStateChanged != null)
			{
				ServiceStateEventArgs arg = new ServiceStateEventArgs(serviceStateEvent);
				if (SynchronizingObject == null || !SynchronizingObject.InvokeRequired)
				{
					ServiceStateChanged(this, arg);
				}
				else
				{
					SynchronizingObject.BeginInvoke(ServiceStateChanged, new object[] {
                        this, arg
                    });
				}
			}
		}
	
        #region Private/static variables
        readonly Guid _sessionId;
        /// <summary>
        /// These statics describe the one channel shared by every instance; they are read and
        /// changed under the SessionIds lock.
        /// </summary>
        private static bool _isPortInitialized;
        private IAcquisition _server;
        private IMonitor _monitor;
        /// <summary>
        /// One entry per live monitor; the shared channel is unregistered when the list empties.
        /// </summary>
        static readonly List<Guid> SessionIds;
        private static TcpChannel _channel;
        private readonly bool _useLocalHost;
        #endregion
    }
    #endregion
}

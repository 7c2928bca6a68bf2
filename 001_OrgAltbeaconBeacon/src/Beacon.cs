using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;

namespace Org.Altbeacon.Beacon
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']"
	[global::Android.Runtime.Register("org/altbeacon/beacon/Beacon", DoNotGenerateAcw = true)]
	public class Beacon : global::Java.Lang.Object, global::Android.OS.IParcelable, global::Java.IO.ISerializable
	{

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='CREATOR']"
		[global::Android.Runtime.Register("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator
		{
			// Reads the static Java field on every access; nothing is cached on the managed side,
			// so a value replaced on the Java side shows up on the next read.
			get
			{
				// The id is the field name, a dot, then its JNI type descriptor; if either part
				// does not match the Java declaration, the lookup fails at run time.
				// TransferLocalRef hands the returned local reference to the wrapper, so it needs
				// no explicit delete here.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator>(_members.StaticFields.GetObjectValue("CREATOR.Landroid/os/Parcelable$Creator;").Handle,
					JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='beaconDataFactory']"
		[global::Android.Runtime.Register("beaconDataFactory")]
		protected static global::Org.Altbeacon.Beacon.Client.IBeaconDataFactory BeaconDataFactory
		{
			// A static field, so one value is shared by all Beacon instances that live in the same
			// Java class.
			get
			{
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Client.IBeaconDataFactory>(_members.StaticFields.GetObjectValue("beaconDataFactory.Lorg/altbeacon/beacon/client/BeaconDataFactory;").Handle,
					JniHandleOwnership.TransferLocalRef);
			}
			// The setter stores a Java reference into the static field; the field then holds its
			// own reference, which is why the temporary local reference can be dropped right after
			// the store.
			set
			{
				// ToLocalJniHandle turns the managed wrapper into a fresh local reference to its
				// Java object. Local references are a limited per-call resource, so each one made
				// here must be deleted.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				// The try/finally makes sure the local reference is deleted even if the field
				// store throws.
				try {
					_members.StaticFields.SetValue("beaconDataFactory.Lorg/altbeacon/beacon/client/BeaconDataFactory;", new JniObjectReference(native_value));
				} finally {
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mBeaconTypeCode']"
		[global::Android.Runtime.Register("mBeaconTypeCode")]
		protected int MBeaconTypeCode
		{
			// Reads the int field itself rather than calling getBeaconTypeCode, so any logic in a
			// Java or managed override of that getter is bypassed.
			get
			{
				return _members.InstanceFields.GetInt32Value("mBeaconTypeCode.I", this);
			}
			set
			{
				// Primitive fields are passed by value, so no reference is created or released.
				_members.InstanceFields.SetValue("mBeaconTypeCode.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mBluetoothAddress']"
		[global::Android.Runtime.Register("mBluetoothAddress")]
		protected string MBluetoothAddress
		{
			// Reads a java.lang.String field and converts it to a managed string; TransferLocalRef
			// lets GetString release the local reference after copying the characters.
			get
			{
				return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("mBluetoothAddress.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				// NewString makes a new Java string as a local reference, which must outlive the
				// field store and is deleted in the finally.
				IntPtr native_value = JNIEnv.NewString(value);
				try {
					_members.InstanceFields.SetValue("mBluetoothAddress.Ljava/lang/String;", this, new JniObjectReference(native_value));
				} finally {
					// Deleting the local reference does not free the string, because the Java
					// field now refers to it.
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mBluetoothName']"
		[global::Android.Runtime.Register("mBluetoothName")]
		protected string MBluetoothName
		{
			get
			{
				return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("mBluetoothName.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				IntPtr native_value = JNIEnv.NewString(value);
				try {
					_members.InstanceFields.SetValue("mBluetoothName.Ljava/lang/String;", this, new JniObjectReference(native_value));
				} finally {
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mDataFields']"
		[global::Android.Runtime.Register("mDataFields")]
		protected global::System.Collections.IList MDataFields
		{
			// Returns a JavaList view over the java.util.List object held in the field. The list
			// is untyped here, unlike the typed DataFields property.
			get
			{
				return global::Android.Runtime.JavaList.FromJniHandle(_members.InstanceFields.GetObjectValue("mDataFields.Ljava/util/List;", this).Handle,
					JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				// Turns the managed list into a local reference to a Java list before storing it;
				// the reference is deleted in the finally once the field holds it.
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue("mDataFields.Ljava/util/List;", this, new JniObjectReference(native_value));
				} finally {
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mDistance']"
		[global::Android.Runtime.Register("mDistance")]
		protected global::Java.Lang.Double MDistance
		{
			// The field is a boxed java.lang.Double, so it can hold no value at all, which the
			// primitive double returned by Distance cannot express.
			get
			{
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Double>(_members.InstanceFields.GetObjectValue("mDistance.Ljava/lang/Double;", this).Handle,
					JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				// Same store pattern as the other object fields: a local reference is made, stored
				// and then deleted.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue("mDistance.Ljava/lang/Double;", this, new JniObjectReference(native_value));
				} finally {
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mExtraDataFields']"
		[global::Android.Runtime.Register("mExtraDataFields")]
		protected global::System.Collections.IList MExtraDataFields
		{
			// Same raw list access as MDataFields, but on the extra-data field; the public
			// ExtraDataFields property instead goes through the Java getter and setter.
			get
			{
				return global::Android.Runtime.JavaList.FromJniHandle(_members.InstanceFields.GetObjectValue("mExtraDataFields.Ljava/util/List;", this).Handle,
					JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue("mExtraDataFields.Ljava/util/List;", this, new JniObjectReference(native_value));
				} finally {
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mIdentifiers']"
		[global::Android.Runtime.Register("mIdentifiers")]
		protected global::System.Collections.IList MIdentifiers
		{
			// Raw untyped access to the identifier list field; Identifiers and GetIdentifier reach
			// the same data through Java methods with typed results.
			get
			{
				return global::Android.Runtime.JavaList.FromJniHandle(_members.InstanceFields.GetObjectValue("mIdentifiers.Ljava/util/List;", this).Handle,
					JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue("mIdentifiers.Ljava/util/List;", this, new JniObjectReference(native_value));
				} finally {
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mManufacturer']"
		[global::Android.Runtime.Register("mManufacturer")]
		protected int MManufacturer
		{
			// Direct int field access; Manufacturer reads through the Java getter instead.
			get
			{
				return _members.InstanceFields.GetInt32Value("mManufacturer.I", this);
			}
			set
			{
				_members.InstanceFields.SetValue("mManufacturer.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mMultiFrameBeacon']"
		[global::Android.Runtime.Register("mMultiFrameBeacon")]
		protected bool MMultiFrameBeacon
		{
			// The descriptor Z is the JNI code for a Java boolean field.
			get
			{
				return _members.InstanceFields.GetBooleanValue("mMultiFrameBeacon.Z", this); ;
			}
			set
			{
				_members.InstanceFields.SetValue("mMultiFrameBeacon.Z", this, value);
			}
		}


		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mParserIdentifier']"
		[global::Android.Runtime.Register("mParserIdentifier")]
		protected string MParserIdentifier
		{
			// Direct string field access that skips getParserIdentifier; the Builder's
			// SetParserIdentifier is the public route for setting it.
			get
			{
				return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("mParserIdentifier.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				IntPtr native_value = JNIEnv.NewString(value);
				try {
					_members.InstanceFields.SetValue("mParserIdentifier.Ljava/lang/String;", this, new JniObjectReference(native_value));
				} finally {
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mRssi']"
		[global::Android.Runtime.Register("mRssi")]
		protected int MRssi
		{
			// The raw int field behind Rssi; writing here skips the Java setRssi method and
			// anything it does beyond the store.
			get
			{
				return _members.InstanceFields.GetInt32Value("mRssi.I", this);
			}
			set
			{
				_members.InstanceFields.SetValue("mRssi.I", this, value);
			}
		}


		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mServiceUuid']"
		[global::Android.Runtime.Register("mServiceUuid")]
		protected int MServiceUuid
		{
			// Direct access to the int field; ServiceUuid reads the same data through the Java
			// getter.
			get
			{
				return _members.InstanceFields.GetInt32Value("mServiceUuid.I", this);
			}
			set
			{
				_members.InstanceFields.SetValue("mServiceUuid.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='mTxPower']"
		[global::Android.Runtime.Register("mTxPower")]
		protected int MTxPower
		{
			// Direct access to the int field; TxPower reads it through getTxPower.
			get
			{
				return _members.InstanceFields.GetInt32Value("mTxPower.I", this);
			}
			set
			{
				_members.InstanceFields.SetValue("mTxPower.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='sDistanceCalculator']"
		[global::Android.Runtime.Register("sDistanceCalculator")]
		protected static global::Org.Altbeacon.Beacon.Distance.IDistanceCalculator SDistanceCalculator
		{
			// Static field access that skips the static getDistanceCalculator and
			// setDistanceCalculator methods used by DistanceCalculator, so any checks those
			// methods make do not run here.
			get
			{
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Distance.IDistanceCalculator>(_members.StaticFields.GetObjectValue("sDistanceCalculator.Lorg/altbeacon/beacon/distance/DistanceCalculator;").Handle,
					JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				// Wraps the calculator as a local reference for the static store and deletes it in
				// the finally.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue("sDistanceCalculator.Lorg/altbeacon/beacon/distance/DistanceCalculator;", new JniObjectReference(native_value));
				} finally {
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/field[@name='sHardwareEqualityEnforced']"
		[global::Android.Runtime.Register("sHardwareEqualityEnforced")]
		protected static bool SHardwareEqualityEnforced
		{
			// Raw static boolean field; HardwareEqualityEnforced goes through the Java static
			// accessors instead.
			get
			{
				return _members.StaticFields.GetBooleanValue("sHardwareEqualityEnforced.Z");
			}
			set
			{
				_members.StaticFields.SetValue("sHardwareEqualityEnforced.Z", value);
			}
		}

		/// <summary>
		/// The Java class handle held by _members; new hides the same-named member of the base
		/// class so this type reports its own class.
		/// </summary>
		internal static new IntPtr class_ref
		{
			get
			{
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Exposes this type's table so the base-class plumbing resolves members against the Beacon
		/// Java class rather than the base Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers
		{
			get
			{
				return _members;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType together tell the base class which Java class and
		/// managed type this binding stands for, so it can tell an exact Beacon from a managed
		/// subclass.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get
			{
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the managed type registered in _members.
		/// </summary>
		protected override global::System.Type ThresholdType
		{
			get
			{
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether the new wrapper takes over
		/// javaReference or leaves it with the caller.
		/// </summary>
		protected Beacon(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/constructor[@name='Beacon' and count(parameter)=0]"
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		protected unsafe Beacon() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already attached means the Java object already exists, so creating another
			// one would give two Java objects for one managed peer.
			if (Handle != IntPtr.Zero)
				return;
			global::Java.Interop.JniObjectReference reference;
			{
				// Passing the runtime type lets a managed subclass get a Java object of its own
				// registered class rather than a plain Beacon.
				reference = _members.InstanceMethods.StartCreateInstance("()V", this.GetType(), null);
			}

			// The handle is bound before the Java constructor runs, so if that constructor calls
			// an overridden method, the callback can find this managed instance.
			SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);

			// Runs the Java no-argument constructor, signature ()V, on the object allocated above.
			_members.InstanceMethods.FinishCreateInstance("()V",this, null);
			
			
			
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/constructor[@name='Beacon' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
		[Obsolete(@"deprecated")]
		[global::Android.Runtime.Register(".ctor", "(Landroid/os/Parcel;)V", "")]
		protected unsafe Beacon(global::Android.OS.Parcel @in) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			global::Java.Interop.JniObjectReference reference;
			// One stack slot for the single Parcel argument; it lives only for this call, which is
			// all JNI needs.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null Parcel is sent as a zero handle, which Java receives as null; otherwise the
			// wrapper's raw handle is passed without adding a reference.
			__args [0] = new JniArgumentValue (@in == null ? IntPtr.Zero : ((global::Java.Lang.Object) @in).Handle);
			reference = _members.InstanceMethods.StartCreateInstance("(Landroid/os/Parcel;)V", this.GetType(), __args);

			SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);

			_members.InstanceMethods.FinishCreateInstance("(Landroid/os/Parcel;)V",this, __args);
			
			
			
			
			// Keeps @in reachable until after the constructor call; without it the collector could
			// finalize the wrapper and release its Java reference while __args still holds the raw
			// handle.
			global::System.GC.KeepAlive (@in);
		}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/constructor[@name='Beacon' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.Beacon']]"
		[global::Android.Runtime.Register(".ctor", "(Lorg/altbeacon/beacon/Beacon;)V", "")]
		protected unsafe Beacon(global::Org.Altbeacon.Beacon.Beacon otherBeacon) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			global::Java.Interop.JniObjectReference reference;
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Sends the other Beacon's raw handle, or zero for null, to the Java constructor whose
			// signature takes a Beacon.
			__args [0] = new JniArgumentValue (otherBeacon == null ? IntPtr.Zero : ((global::Java.Lang.Object) otherBeacon).Handle);
			reference = _members.InstanceMethods.StartCreateInstance("(Lorg/altbeacon/beacon/Beacon;)V", this.GetType(), __args);

			SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);

			_members.InstanceMethods.FinishCreateInstance("(Lorg/altbeacon/beacon/Beacon;)V",this, __args);
			
			
			
			
			// Same reason as for @in above: the raw handle in __args does not keep the managed
			// wrapper alive on its own.
			global::System.GC.KeepAlive (otherBeacon);
		}

		/// <summary>
		/// Holds the callback delegate for getBeaconTypeCode; it stays null until the runtime first
		/// asks for it and is then reused.
		/// </summary>
		static Delegate cb_getBeaconTypeCode;
#pragma warning disable 0169
		/// <summary>
		/// Its name is the third argument of the Register attribute on BeaconTypeCode's getter; the
		/// runtime looks it up by that name when it registers natives for a managed subclass, so
		/// renaming either one alone breaks the link.
		/// </summary>
		static Delegate GetGetBeaconTypeCodeHandler ()
		{
			// Built once, on the first call; CreateDelegate wraps n_GetBeaconTypeCode so a managed
			// exception is handled at the JNI boundary instead of unwinding into Java frames.
			if (cb_getBeaconTypeCode == null)
				cb_getBeaconTypeCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBeaconTypeCode);
			return cb_getBeaconTypeCode;
		}

		/// <summary>
		/// Entry point when Java calls getBeaconTypeCode on an object whose class is a managed
		/// subclass; jnienv is the calling thread's JNI environment and native__this the Java
		/// object.
		/// </summary>
		static int n_GetBeaconTypeCode (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference belongs to the Java caller; the lookup finds the
			// existing managed peer for that object.
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading the virtual property means a managed override's value is what Java receives.
			return __this.BeaconTypeCode;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getBeaconTypeCode' and count(parameter)=0]"
		public virtual unsafe int BeaconTypeCode
		{
			// Binds this getter to the Java method getBeaconTypeCode with signature ()I, meaning
			// no arguments and an int result, and names the handler method used for callbacks.
			[global::Android.Runtime.Register ("getBeaconTypeCode", "()I", "GetGetBeaconTypeCodeHandler")]
			get
			{
				const string __id = "getBeaconTypeCode.()I";

				// A null argument pointer matches the empty parameter list in ()I; the int comes
				// back by value.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				
				
			}
		}

		/// <summary>
		/// Callback cache for getBluetoothAddress, filled on first request.
		/// </summary>
		static Delegate cb_getBluetoothAddress;
#pragma warning disable 0169
		static Delegate GetGetBluetoothAddressHandler ()
		{
			if (cb_getBluetoothAddress == null)
				cb_getBluetoothAddress = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBluetoothAddress);
			return cb_getBluetoothAddress;
		}

		/// <summary>
		/// Java-to-managed path for getBluetoothAddress on a managed subclass.
		/// </summary>
		static IntPtr n_GetBluetoothAddress (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string is turned into a new Java string whose local reference is
			// returned, so the Java caller receives a String object.
			return JNIEnv.NewString (__this.BluetoothAddress);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getBluetoothAddress' and count(parameter)=0]"
		public virtual unsafe string BluetoothAddress
		{
			[global::Android.Runtime.Register ("getBluetoothAddress", "()Ljava/lang/String;", "GetGetBluetoothAddressHandler")]
			get
			{
				const string __id = "getBluetoothAddress.()Ljava/lang/String;";

				// Calls the Java getter and converts its String result; TransferLocalRef lets
				// GetString release the returned reference.
				return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for getBluetoothName, same lazy pattern as the other cb_ fields.
		/// </summary>
		static Delegate cb_getBluetoothName;
#pragma warning disable 0169
		static Delegate GetGetBluetoothNameHandler ()
		{
			if (cb_getBluetoothName == null)
				cb_getBluetoothName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBluetoothName);
			return cb_getBluetoothName;
		}

		static IntPtr n_GetBluetoothName (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a fresh Java string made from the managed property, which an override may
			// supply.
			return JNIEnv.NewString (__this.BluetoothName);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getBluetoothName' and count(parameter)=0]"
		public virtual unsafe string BluetoothName
		{
			[global::Android.Runtime.Register ("getBluetoothName", "()Ljava/lang/String;", "GetGetBluetoothNameHandler")]
			get
			{
				const string __id = "getBluetoothName.()Ljava/lang/String;";

				// Java-side getter result, converted to a managed string and its reference
				// released.
				return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for getDataFields.
		/// </summary>
		static Delegate cb_getDataFields;
#pragma warning disable 0169
		static Delegate GetGetDataFieldsHandler ()
		{
			if (cb_getDataFields == null)
				cb_getDataFields = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDataFields);
			return cb_getDataFields;
		}

		static IntPtr n_GetDataFields (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns whatever IList<Long> the managed property gives into a Java
			// List reference to return to the caller.
			return global::Android.Runtime.JavaList<global::Java.Lang.Long>.ToLocalJniHandle (__this.DataFields);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getDataFields' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Long> DataFields
		{
			[global::Android.Runtime.Register ("getDataFields", "()Ljava/util/List;", "GetGetDataFieldsHandler")]
			get
			{
				const string __id = "getDataFields.()Ljava/util/List;";

				// The typed JavaList view holds java.lang.Long wrappers, not C# long values,
				// matching the Java List<Long>.
				return global::Android.Runtime.JavaList<global::Java.Lang.Long>.FromJniHandle(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle,
					JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for getDistance.
		/// </summary>
		static Delegate cb_getDistance;
#pragma warning disable 0169
		static Delegate GetGetDistanceHandler ()
		{
			if (cb_getDistance == null)
				cb_getDistance = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetDistance);
			return cb_getDistance;
		}

		static double n_GetDistance (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The double crosses JNI by value, so no reference handling is needed.
			return __this.Distance;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getDistance' and count(parameter)=0]"
		public virtual unsafe double Distance
		{
			[global::Android.Runtime.Register ("getDistance", "()D", "GetGetDistanceHandler")]
			get
			{
				const string __id = "getDistance.()D";

				// Calls getDistance, signature ()D, and returns the primitive result as is.
				return _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
				
				
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getDistanceCalculator' and count(parameter)=0]"
		public static unsafe global::Org.Altbeacon.Beacon.Distance.IDistanceCalculator DistanceCalculator
		{
			// The empty third Register argument means no callback handler: a static member cannot
			// be overridden, so Java never needs to call back here.
			[global::Android.Runtime.Register ("getDistanceCalculator", "()Lorg/altbeacon/beacon/distance/DistanceCalculator;", "")]
			get
			{
				const string __id = "getDistanceCalculator.()Lorg/altbeacon/beacon/distance/DistanceCalculator;";
					// The finally block is empty because a call with no arguments has nothing to
					// release.
					try {
						// Wraps the calculator object returned by the Java static getter, taking
						// over its local reference.
						return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Distance.IDistanceCalculator>(_members.StaticMethods.InvokeObjectMethod (__id, null).Handle,
							JniHandleOwnership.TransferLocalRef);
					} finally {
					}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='setDistanceCalculator' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.distance.DistanceCalculator']]"
			[global::Android.Runtime.Register ("setDistanceCalculator", "(Lorg/altbeacon/beacon/distance/DistanceCalculator;)V", "")]
			set
			{
				// Signature takes one DistanceCalculator and returns void.
				const string __id = "setDistanceCalculator.(Lorg/altbeacon/beacon/distance/DistanceCalculator;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is sent as a zero handle, which Java receives as null.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					// Keeps the calculator wrapper alive until Java has returned, since only its
					// raw handle was passed.
					global::System.GC.KeepAlive (value);
					
				}
			}
		}

		/// <summary>
		/// Callback cache for getExtraDataFields.
		/// </summary>
		static Delegate cb_getExtraDataFields;
#pragma warning disable 0169
		static Delegate GetGetExtraDataFieldsHandler ()
		{
			if (cb_getExtraDataFields == null)
				cb_getExtraDataFields = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetExtraDataFields);
			return cb_getExtraDataFields;
		}

		static IntPtr n_GetExtraDataFields (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed list, possibly from an override, into a Java List reference for
			// the Java caller.
			return global::Android.Runtime.JavaList<global::Java.Lang.Long>.ToLocalJniHandle (__this.ExtraDataFields);
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback cache for setExtraDataFields; the name carries the parameter signature so it
		/// cannot clash with a getter cache.
		/// </summary>
		static Delegate cb_setExtraDataFields_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetSetExtraDataFields_Ljava_util_List_Handler ()
		{
			if (cb_setExtraDataFields_Ljava_util_List_ == null)
				cb_setExtraDataFields_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetExtraDataFields_Ljava_util_List_);
			return cb_setExtraDataFields_Ljava_util_List_;
		}

		/// <summary>
		/// Java-to-managed path for setExtraDataFields; native_fields is the Java List the Java
		/// caller passed in.
		/// </summary>
		static void n_SetExtraDataFields_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fields)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer because that list reference belongs to the Java caller and is released
			// by it.
			global::System.Collections.Generic.IList<global::Java.Lang.Long> fields = global::Android.Runtime.JavaList<global::Java.Lang.Long>.FromJniHandle (native_fields, JniHandleOwnership.DoNotTransfer);
			// Assigning through the property runs a managed override of the setter, if there is
			// one.
			__this.ExtraDataFields = fields;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getExtraDataFields' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Long> ExtraDataFields
		{
			[global::Android.Runtime.Register ("getExtraDataFields", "()Ljava/util/List;", "GetGetExtraDataFieldsHandler")]
			get
			{
				const string __id = "getExtraDataFields.()Ljava/util/List;";

				// Calls the Java getter and views the returned List as typed Long elements.
				return global::Android.Runtime.JavaList<global::Java.Lang.Long>.FromJniHandle(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle,
					JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='setExtraDataFields' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.Long&gt;']]"
			[global::Android.Runtime.Register ("setExtraDataFields", "(Ljava/util/List;)V", "GetSetExtraDataFields_Ljava_util_List_Handler")]
			set
			{
				const string __id = "setExtraDataFields.(Ljava/util/List;)V";
				// The list reference is made before the try, so if the conversion itself throws
				// there is nothing to delete.
				IntPtr native_value = global::Android.Runtime.JavaList<global::Java.Lang.Long>.ToLocalJniHandle (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// The method returns void, so nothing comes back to wrap.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// The local reference is deleted first, then the managed list is kept alive
					// until this point so its Java side stays valid for the whole call.
					JNIEnv.DeleteLocalRef (native_value);
					global::System.GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getHardwareEqualityEnforced' and count(parameter)=0]"
		public static unsafe bool HardwareEqualityEnforced
		{
			// Goes through the static Java getter rather than the static field read by
			// SHardwareEqualityEnforced.
			[global::Android.Runtime.Register ("getHardwareEqualityEnforced", "()Z", "")]
			get
			{
				const string __id = "getHardwareEqualityEnforced.()Z";
					try {

						// A null argument pointer for the empty parameter list; the boolean comes
						// back by value.
						return _members.StaticMethods.InvokeBooleanMethod (__id, null);
					} finally {
					}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='setHardwareEqualityEnforced' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::Android.Runtime.Register ("setHardwareEqualityEnforced", "(Z)V", "")]
			set
			{
				// Signature (Z)V takes one boolean and returns void.
				const string __id = "setHardwareEqualityEnforced.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The bool is packed as a JNI boolean argument.
					__args [0] = new JniArgumentValue (value);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getId1.
		/// </summary>
		static Delegate cb_getId1;
#pragma warning disable 0169
		static Delegate GetGetId1Handler ()
		{
			if (cb_getId1 == null)
				cb_getId1 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetId1);
			return cb_getId1;
		}

		static IntPtr n_GetId1 (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a local reference to the Java Identifier behind the managed result, so the
			// Java caller gets the same object.
			return JNIEnv.ToLocalJniHandle (__this.Id1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getId1' and count(parameter)=0]"
		public virtual unsafe global::Org.Altbeacon.Beacon.Identifier Id1
		{
			[global::Android.Runtime.Register ("getId1", "()Lorg/altbeacon/beacon/Identifier;", "GetGetId1Handler")]
			get
			{
				const string __id = "getId1.()Lorg/altbeacon/beacon/Identifier;";

				// Wraps the Identifier returned by getId1 and takes over its local reference.
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Identifier>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle,
					JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for getId2, same shape as getId1.
		/// </summary>
		static Delegate cb_getId2;
#pragma warning disable 0169
		static Delegate GetGetId2Handler ()
		{
			if (cb_getId2 == null)
				cb_getId2 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetId2);
			return cb_getId2;
		}

		static IntPtr n_GetId2 (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same as the Id1 callback but for the second identifier.
			return JNIEnv.ToLocalJniHandle (__this.Id2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getId2' and count(parameter)=0]"
		public virtual unsafe global::Org.Altbeacon.Beacon.Identifier Id2
		{
			[global::Android.Runtime.Register ("getId2", "()Lorg/altbeacon/beacon/Identifier;", "GetGetId2Handler")]
			get
			{
				const string __id = "getId2.()Lorg/altbeacon/beacon/Identifier;";

				// Calls getId2 and wraps its Identifier result.
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Identifier>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle,
					JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for getId3.
		/// </summary>
		static Delegate cb_getId3;
#pragma warning disable 0169
		static Delegate GetGetId3Handler ()
		{
			if (cb_getId3 == null)
				cb_getId3 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetId3);
			return cb_getId3;
		}

		static IntPtr n_GetId3 (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same as the Id1 callback but for the third identifier.
			return JNIEnv.ToLocalJniHandle (__this.Id3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getId3' and count(parameter)=0]"
		public virtual unsafe global::Org.Altbeacon.Beacon.Identifier Id3
		{
			[global::Android.Runtime.Register ("getId3", "()Lorg/altbeacon/beacon/Identifier;", "GetGetId3Handler")]
			get
			{
				const string __id = "getId3.()Lorg/altbeacon/beacon/Identifier;";

				// Calls getId3 and wraps its Identifier result.
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Identifier>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle,
					JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for getIdentifiers.
		/// </summary>
		static Delegate cb_getIdentifiers;
#pragma warning disable 0169
		static Delegate GetGetIdentifiersHandler ()
		{
			if (cb_getIdentifiers == null)
				cb_getIdentifiers = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetIdentifiers);
			return cb_getIdentifiers;
		}

		static IntPtr n_GetIdentifiers (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Turns the managed identifier list into a Java List reference returned to the caller.
			return global::Android.Runtime.JavaList<global::Org.Altbeacon.Beacon.Identifier>.ToLocalJniHandle (__this.Identifiers);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getIdentifiers' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.Generic.IList<global::Org.Altbeacon.Beacon.Identifier> Identifiers
		{
			[global::Android.Runtime.Register ("getIdentifiers", "()Ljava/util/List;", "GetGetIdentifiersHandler")]
			get
			{
				const string __id = "getIdentifiers.()Ljava/util/List;";

				// Typed view over the Java List of Identifier objects returned by getIdentifiers.
				return global::Android.Runtime.JavaList<global::Org.Altbeacon.Beacon.Identifier>.FromJniHandle(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle,
					JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for isExtraBeaconData.
		/// </summary>
		static Delegate cb_isExtraBeaconData;
#pragma warning disable 0169
		static Delegate GetIsExtraBeaconDataHandler ()
		{
			if (cb_isExtraBeaconData == null)
				cb_isExtraBeaconData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsExtraBeaconData);
			return cb_isExtraBeaconData;
		}

		static bool n_IsExtraBeaconData (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the possibly overridden managed flag to Java by value.
			return __this.IsExtraBeaconData;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='isExtraBeaconData' and count(parameter)=0]"
		public virtual unsafe bool IsExtraBeaconData
		{
			[global::Android.Runtime.Register ("isExtraBeaconData", "()Z", "GetIsExtraBeaconDataHandler")]
			get
			{
				const string __id = "isExtraBeaconData.()Z";

				// Calls isExtraBeaconData, signature ()Z.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				
				
			}
		}

		/// <summary>
		/// Callback cache for isMultiFrameBeacon.
		/// </summary>
		static Delegate cb_isMultiFrameBeacon;
#pragma warning disable 0169
		static Delegate GetIsMultiFrameBeaconHandler ()
		{
			if (cb_isMultiFrameBeacon == null)
				cb_isMultiFrameBeacon = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsMultiFrameBeacon);
			return cb_isMultiFrameBeacon;
		}

		static bool n_IsMultiFrameBeacon (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed flag, honoring any override.
			return __this.IsMultiFrameBeacon;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='isMultiFrameBeacon' and count(parameter)=0]"
		public virtual unsafe bool IsMultiFrameBeacon
		{
			[global::Android.Runtime.Register ("isMultiFrameBeacon", "()Z", "GetIsMultiFrameBeaconHandler")]
			get
			{
				const string __id = "isMultiFrameBeacon.()Z";

				// Calls isMultiFrameBeacon and returns its boolean.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				
				
			}
		}

		/// <summary>
		/// Callback cache for getManufacturer.
		/// </summary>
		static Delegate cb_getManufacturer;
#pragma warning disable 0169
		static Delegate GetGetManufacturerHandler ()
		{
			if (cb_getManufacturer == null)
				cb_getManufacturer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetManufacturer);
			return cb_getManufacturer;
		}

		static int n_GetManufacturer (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Sends the managed property value back to Java by value.
			return __this.Manufacturer;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getManufacturer' and count(parameter)=0]"
		public virtual unsafe int Manufacturer
		{
			[global::Android.Runtime.Register ("getManufacturer", "()I", "GetGetManufacturerHandler")]
			get
			{
				const string __id = "getManufacturer.()I";

				// Calls getManufacturer, signature ()I.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				
				
			}
		}

		/// <summary>
		/// Callback cache for getMeasurementCount; no setter exists on this type for the same name.
		/// </summary>
		static Delegate cb_getMeasurementCount;
#pragma warning disable 0169
		static Delegate GetGetMeasurementCountHandler ()
		{
			if (cb_getMeasurementCount == null)
				cb_getMeasurementCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMeasurementCount);
			return cb_getMeasurementCount;
		}

		static int n_GetMeasurementCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed count, which an override may change.
			return __this.MeasurementCount;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getMeasurementCount' and count(parameter)=0]"
		public virtual unsafe int MeasurementCount
		{
			[global::Android.Runtime.Register ("getMeasurementCount", "()I", "GetGetMeasurementCountHandler")]
			get
			{
				const string __id = "getMeasurementCount.()I";

				// Calls getMeasurementCount, signature ()I.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				
				
			}
		}

		/// <summary>
		/// Callback cache for the getPacketCount getter; the setter has its own cache below.
		/// </summary>
		static Delegate cb_getPacketCount;
#pragma warning disable 0169
		static Delegate GetGetPacketCountHandler ()
		{
			if (cb_getPacketCount == null)
				cb_getPacketCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPacketCount);
			return cb_getPacketCount;
		}

		static int n_GetPacketCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed packet count to Java.
			return __this.PacketCount;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback cache for setPacketCount; the _I suffix mirrors the int parameter in its
		/// signature.
		/// </summary>
		static Delegate cb_setPacketCount_I;
#pragma warning disable 0169
		static Delegate GetSetPacketCount_IHandler ()
		{
			if (cb_setPacketCount_I == null)
				cb_setPacketCount_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetPacketCount_I);
			return cb_setPacketCount_I;
		}

		static void n_SetPacketCount_I (IntPtr jnienv, IntPtr native__this, int packetCount)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigning the property routes the Java call into a managed override of the setter,
			// if one exists.
			__this.PacketCount = packetCount;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getPacketCount' and count(parameter)=0]"
		public virtual unsafe int PacketCount
		{
			[global::Android.Runtime.Register ("getPacketCount", "()I", "GetGetPacketCountHandler")]
			get
			{
				const string __id = "getPacketCount.()I";

				// Calls getPacketCount and returns its int.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				
				
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='setPacketCount' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("setPacketCount", "(I)V", "GetSetPacketCount_IHandler")]
			set
			{
				// Signature (I)V: one int in, nothing back.
				const string __id = "setPacketCount.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The int is packed into the single argument slot to match (I)V.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getParserIdentifier.
		/// </summary>
		static Delegate cb_getParserIdentifier;
#pragma warning disable 0169
		static Delegate GetGetParserIdentifierHandler ()
		{
			if (cb_getParserIdentifier == null)
				cb_getParserIdentifier = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetParserIdentifier);
			return cb_getParserIdentifier;
		}

		static IntPtr n_GetParserIdentifier (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Makes a new Java string from the managed value and returns its local reference to
			// the caller.
			return JNIEnv.NewString (__this.ParserIdentifier);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getParserIdentifier' and count(parameter)=0]"
		public virtual unsafe string ParserIdentifier
		{
			[global::Android.Runtime.Register ("getParserIdentifier", "()Ljava/lang/String;", "GetGetParserIdentifierHandler")]
			get
			{
				const string __id = "getParserIdentifier.()Ljava/lang/String;";

				// Calls getParserIdentifier and converts the result, releasing the returned
				// reference.
				return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback cache for the getRssi getter.
		/// </summary>
		static Delegate cb_getRssi;
#pragma warning disable 0169
		static Delegate GetGetRssiHandler ()
		{
			if (cb_getRssi == null)
				cb_getRssi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRssi);
			return cb_getRssi;
		}

		static int n_GetRssi (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed RSSI value, possibly overridden.
			return __this.Rssi;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback cache for the setRssi setter.
		/// </summary>
		static Delegate cb_setRssi_I;
#pragma warning disable 0169
		static Delegate GetSetRssi_IHandler ()
		{
			if (cb_setRssi_I == null)
				cb_setRssi_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRssi_I);
			return cb_setRssi_I;
		}

		static void n_SetRssi_I (IntPtr jnienv, IntPtr native__this, int rssi)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes a Java setRssi call into the managed setter.
			__this.Rssi = rssi;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getRssi' and count(parameter)=0]"
		public virtual unsafe int Rssi
		{
			[global::Android.Runtime.Register ("getRssi", "()I", "GetGetRssiHandler")]
			get
			{
				const string __id = "getRssi.()I";

				// Calls getRssi, which may differ from the raw MRssi field if the Java getter does
				// more than read it.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				
				
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='setRssi' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("setRssi", "(I)V", "GetSetRssi_IHandler")]
			set
			{
				// Signature (I)V for the setter; the int is passed by value.
				const string __id = "setRssi.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for the no-argument getRunningAverageRssi; the one-argument overload
		/// further down has its own cb_getRunningAverageRssi_D so the two never share a delegate.
		/// </summary>
		static Delegate cb_getRunningAverageRssi;
#pragma warning disable 0169
		static Delegate GetGetRunningAverageRssiHandler ()
		{
			if (cb_getRunningAverageRssi == null)
				cb_getRunningAverageRssi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetRunningAverageRssi);
			return cb_getRunningAverageRssi;
		}

		static double n_GetRunningAverageRssi (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed average to Java as a double.
			return __this.RunningAverageRssi;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback cache for setRunningAverageRssi with a double argument.
		/// </summary>
		static Delegate cb_setRunningAverageRssi_D;
#pragma warning disable 0169
		static Delegate GetSetRunningAverageRssi_DHandler ()
		{
			if (cb_setRunningAverageRssi_D == null)
				cb_setRunningAverageRssi_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_SetRunningAverageRssi_D);
			return cb_setRunningAverageRssi_D;
		}

		static void n_SetRunningAverageRssi_D (IntPtr jnienv, IntPtr native__this, double rssi)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes a Java setRunningAverageRssi call into the managed setter.
			__this.RunningAverageRssi = rssi;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getRunningAverageRssi' and count(parameter)=0]"
		public virtual unsafe double RunningAverageRssi
		{
			[global::Android.Runtime.Register ("getRunningAverageRssi", "()D", "GetGetRunningAverageRssiHandler")]
			get
			{
				const string __id = "getRunningAverageRssi.()D";

				// Calls getRunningAverageRssi with signature ()D, which is distinct from the
				// deprecated (D)D overload.
				return _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
				
				
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='setRunningAverageRssi' and count(parameter)=1 and parameter[1][@type='double']]"
			[global::Android.Runtime.Register ("setRunningAverageRssi", "(D)V", "GetSetRunningAverageRssi_DHandler")]
			set
			{
				// Signature (D)V: one double in, nothing back.
				const string __id = "setRunningAverageRssi.(D)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getServiceUuid.
		/// </summary>
		static Delegate cb_getServiceUuid;
#pragma warning disable 0169
		static Delegate GetGetServiceUuidHandler ()
		{
			if (cb_getServiceUuid == null)
				cb_getServiceUuid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetServiceUuid);
			return cb_getServiceUuid;
		}

		static int n_GetServiceUuid (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed service value by value.
			return __this.ServiceUuid;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getServiceUuid' and count(parameter)=0]"
		public virtual unsafe int ServiceUuid
		{
			[global::Android.Runtime.Register ("getServiceUuid", "()I", "GetGetServiceUuidHandler")]
			get
			{
				const string __id = "getServiceUuid.()I";

				// Calls getServiceUuid, signature ()I.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				
				
			}
		}

		/// <summary>
		/// Callback cache for getTxPower.
		/// </summary>
		static Delegate cb_getTxPower;
#pragma warning disable 0169
		static Delegate GetGetTxPowerHandler ()
		{
			if (cb_getTxPower == null)
				cb_getTxPower = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTxPower);
			return cb_getTxPower;
		}

		static int n_GetTxPower (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed transmit power by value.
			return __this.TxPower;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getTxPower' and count(parameter)=0]"
		public virtual unsafe int TxPower
		{
			[global::Android.Runtime.Register ("getTxPower", "()I", "GetGetTxPowerHandler")]
			get
			{
				const string __id = "getTxPower.()I";

				// Calls getTxPower, signature ()I.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				
				
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='calculateDistance' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='double']]"
		[global::Android.Runtime.Register ("calculateDistance", "(ID)Ljava/lang/Double;", "")]
		protected static unsafe global::Java.Lang.Double CalculateDistance (int txPower, double bestRssiAvailable)
		{
			// Signature (ID) means an int then a double, returning a java.lang.Double object; the
			// argument slots must follow that order.
			const string __id = "calculateDistance.(ID)Ljava/lang/Double;";

			// For example, txPower -59 and bestRssiAvailable -65.0 fill slot 0 with the int -59
			// and slot 1 with the double -65.0; swapping them would misread both on the Java side.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (txPower);
			__args [1] = new JniArgumentValue (bestRssiAvailable);
			// The result is wrapped as a boxed Double, taking over its local reference; no
			// KeepAlive is needed because both arguments are primitives.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Double>(_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle,
				JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Callback cache for describeContents.
		/// </summary>
		static Delegate cb_describeContents;
		/// <summary>
		/// The handler carries the same Obsolete mark as the method it serves.
		/// </summary>
		[ObsoleteAttribute]
#pragma warning disable 0169
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DescribeContents);
			return cb_describeContents;
		}

		[ObsoleteAttribute]
		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the managed, possibly overridden, method and returns its int to Java.
			return __this.DescribeContents ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='describeContents' and count(parameter)=0]"
		[Obsolete(@"deprecated")]
		[global::Android.Runtime.Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			const string __id = "describeContents.()I";

			// Calls describeContents, signature ()I.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		/// <summary>
		/// Callback cache for getIdentifier(int); the _I suffix keeps it apart from getIdentifiers.
		/// </summary>
		static Delegate cb_getIdentifier_I;
#pragma warning disable 0169
		static Delegate GetGetIdentifier_IHandler ()
		{
			if (cb_getIdentifier_I == null)
				cb_getIdentifier_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetIdentifier_I);
			return cb_getIdentifier_I;
		}

		static IntPtr n_GetIdentifier_I (IntPtr jnienv, IntPtr native__this, int i)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Passes the index through to the managed method and returns a local reference to the
			// resulting Identifier's Java object.
			return JNIEnv.ToLocalJniHandle (__this.GetIdentifier (i));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getIdentifier' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("getIdentifier", "(I)Lorg/altbeacon/beacon/Identifier;", "GetGetIdentifier_IHandler")]
		public virtual unsafe global::Org.Altbeacon.Beacon.Identifier GetIdentifier (int i)
		{
			const string __id = "getIdentifier.(I)Lorg/altbeacon/beacon/Identifier;";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The index is sent as given; any range check is left to the Java method.
			__args [0] = new JniArgumentValue (i);
			// Wraps the Identifier returned for that index.
			return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Identifier>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
				JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Callback cache for the deprecated getRunningAverageRssi(double), kept apart from the
		/// no-argument getter's cache by the _D suffix.
		/// </summary>
		static Delegate cb_getRunningAverageRssi_D;
		[ObsoleteAttribute]
#pragma warning disable 0169
		static Delegate GetGetRunningAverageRssi_DHandler ()
		{
			if (cb_getRunningAverageRssi_D == null)
				cb_getRunningAverageRssi_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double, double>) n_GetRunningAverageRssi_D);
			return cb_getRunningAverageRssi_D;
		}

		[ObsoleteAttribute]
		static double n_GetRunningAverageRssi_D (IntPtr jnienv, IntPtr native__this, double rssi)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the double argument and returns the managed result.
			return __this.GetRunningAverageRssi (rssi);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getRunningAverageRssi' and count(parameter)=1 and parameter[1][@type='double']]"
		[Obsolete(@"deprecated")]
		[global::Android.Runtime.Register ("getRunningAverageRssi", "(D)D", "GetGetRunningAverageRssi_DHandler")]
		public virtual unsafe double GetRunningAverageRssi (double rssi)
		{
			const string __id = "getRunningAverageRssi.(D)D";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (rssi);
			// Calls the (D)D overload: one double in, one double back.
			return _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, __args);
		}

		/// <summary>
		/// Callback cache for requestData, named after its parameter signature.
		/// </summary>
		static Delegate cb_requestData_Lorg_altbeacon_beacon_BeaconDataNotifier_;
#pragma warning disable 0169
		static Delegate GetRequestData_Lorg_altbeacon_beacon_BeaconDataNotifier_Handler ()
		{
			if (cb_requestData_Lorg_altbeacon_beacon_BeaconDataNotifier_ == null)
				cb_requestData_Lorg_altbeacon_beacon_BeaconDataNotifier_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RequestData_Lorg_altbeacon_beacon_BeaconDataNotifier_);
			return cb_requestData_Lorg_altbeacon_beacon_BeaconDataNotifier_;
		}

		static void n_RequestData_Lorg_altbeacon_beacon_BeaconDataNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_notifier)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the notifier reference owned by the Java caller without taking it over.
			global::Org.Altbeacon.Beacon.IBeaconDataNotifier notifier = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.IBeaconDataNotifier> (native_notifier, JniHandleOwnership.DoNotTransfer);
			// Calls the managed, possibly overridden, RequestData with that wrapper.
			__this.RequestData (notifier);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='requestData' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.BeaconDataNotifier']]"
		[global::Android.Runtime.Register ("requestData", "(Lorg/altbeacon/beacon/BeaconDataNotifier;)V", "GetRequestData_Lorg_altbeacon_beacon_BeaconDataNotifier_Handler")]
		public virtual unsafe void RequestData (global::Org.Altbeacon.Beacon.IBeaconDataNotifier notifier)
		{
			const string __id = "requestData.(Lorg/altbeacon/beacon/BeaconDataNotifier;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null notifier becomes a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((notifier == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notifier).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the notifier wrapper alive until the Java call has returned, since only
				// its raw handle was passed.
				global::System.GC.KeepAlive (notifier);
				
			}
		}

		/// <summary>
		/// Callback cache for setRssiMeasurementCount.
		/// </summary>
		static Delegate cb_setRssiMeasurementCount_I;
#pragma warning disable 0169
		static Delegate GetSetRssiMeasurementCount_IHandler ()
		{
			if (cb_setRssiMeasurementCount_I == null)
				cb_setRssiMeasurementCount_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRssiMeasurementCount_I);
			return cb_setRssiMeasurementCount_I;
		}

		static void n_SetRssiMeasurementCount_I (IntPtr jnienv, IntPtr native__this, int rssiMeasurementCount)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes the Java call into the managed method.
			__this.SetRssiMeasurementCount (rssiMeasurementCount);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='setRssiMeasurementCount' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setRssiMeasurementCount", "(I)V", "GetSetRssiMeasurementCount_IHandler")]
		public virtual unsafe void SetRssiMeasurementCount (int rssiMeasurementCount)
		{
			const string __id = "setRssiMeasurementCount.(I)V";

			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// An int argument needs no cleanup, so this method has no try/finally.
			__args [0] = new JniArgumentValue (rssiMeasurementCount);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Callback cache for writeToParcel, named after its (Parcel, int) signature.
		/// </summary>
		static Delegate cb_writeToParcel_Landroid_os_Parcel_I;
		/// <summary>
		/// Matches the Obsolete mark on WriteToParcel.
		/// </summary>
		[ObsoleteAttribute]
#pragma warning disable 0169
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		[ObsoleteAttribute]
		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native__out, int native_flags)
		{
			global::Org.Altbeacon.Beacon.Beacon __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Parcel owned by the Java caller without taking over its reference.
			global::Android.OS.Parcel @out = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native__out, JniHandleOwnership.DoNotTransfer);
			// The raw int is cast to the managed flags enum; for example 0 becomes
			// ParcelableWriteFlags.None.
			global::Android.OS.ParcelableWriteFlags flags = (global::Android.OS.ParcelableWriteFlags) native_flags;
			// Calls the managed, possibly overridden, method with the converted arguments.
			__this.WriteToParcel (@out, flags);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[Obsolete(@"deprecated")]
		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel @out, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null Parcel becomes a zero handle; otherwise the wrapper's raw handle is
				// passed.
				__args [0] = new JniArgumentValue ((@out == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @out).Handle);
				__args [1] = new JniArgumentValue ((int) flags);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Parcel wrapper alive until Java has returned.
				global::System.GC.KeepAlive (@out);
				
			}
		}

		/// <summary>
		/// The table every Beacon member above uses: it is bound to the Java class
		/// org/altbeacon/beacon/Beacon and to this managed type, and it resolves each
		/// "name.signature" id to a JNI field or method ID.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/Beacon", typeof (global::Org.Altbeacon.Beacon.Beacon));
		// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']"
		[global::Android.Runtime.Register ("org/altbeacon/beacon/Beacon$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object
		{
			// Metadata.xml XPath field reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/field[@name='mBeacon']"
			[global::Android.Runtime.Register ("mBeacon")]
			protected global::Org.Altbeacon.Beacon.Beacon MBeacon
			{
				// Reads the Beacon stored in the builder's mBeacon field and wraps it, taking over
				// the returned local reference.
				get
				{
					return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon>(_members.InstanceFields.GetObjectValue("mBeacon.Lorg/altbeacon/beacon/Beacon;", this).Handle,
						JniHandleOwnership.TransferLocalRef);
				}
				set
				{
					// Makes a local reference to the given Beacon's Java object for the field
					// store, then deletes it in the finally.
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue("mBeacon.Lorg/altbeacon/beacon/Beacon;", this, new JniObjectReference(native_value));
					} finally {
						JNIEnv.DeleteLocalRef(native_value);
					}
				}
			}

			/// <summary>
			/// Inside Builder the name _members finds Builder's own table, declared at the end of
			/// this class, which hides the outer Beacon table; so every member here resolves
			/// against Beacon$Builder.
			/// </summary>
			internal new static IntPtr class_ref
			{
				get
				{
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Exposes the Builder table so the base class resolves members against the
			/// Beacon$Builder Java class.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers
			{
				get
				{
					return _members;
				}
			}

			/// <summary>
			/// Reports the Builder Java class and managed type to the base class, in the same way
			/// as Beacon does.
			/// </summary>
			protected override IntPtr ThresholdClass
			{
				get
				{
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			protected override global::System.Type ThresholdType
			{
				get
				{
					return _members.ManagedPeerType;
				}
			}

			/// <summary>
			/// Wraps an existing Java builder; transfer decides whether this wrapper takes over the
			/// reference.
			/// </summary>
			protected Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/constructor[@name='Beacon.Builder' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same creation steps as Beacon's constructor: skip if already bound, allocate for
				// the runtime type, bind the handle, then run the Java ()V constructor.
				if (Handle != IntPtr.Zero)
					return;
				global::Java.Interop.JniObjectReference reference;
				{
					// The runtime type lets a managed Builder subclass get a Java object of its
					// own registered class.
					reference = _members.InstanceMethods.StartCreateInstance("()V", this.GetType(), null);
				}

				// The handle is bound before the Java constructor runs, so callbacks made during
				// construction find this instance.
				SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);

				_members.InstanceMethods.FinishCreateInstance("()V",this, null);
				
				
				
			}

			/// <summary>
			/// Callback cache for build.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Calls the managed Build and returns a local reference to the resulting Beacon's
				// Java object.
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='build' and count(parameter)=0]"
			[global::Android.Runtime.Register ("build", "()Lorg/altbeacon/beacon/Beacon;", "GetBuildHandler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon Build ()
			{
				const string __id = "build.()Lorg/altbeacon/beacon/Beacon;";

				// Calls build, signature ()Lorg/altbeacon/beacon/Beacon;, and wraps the returned
				// Beacon.
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle,
					JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Callback cache for copyBeaconFields.
			/// </summary>
			static Delegate cb_copyBeaconFields_Lorg_altbeacon_beacon_Beacon_;
#pragma warning disable 0169
			static Delegate GetCopyBeaconFields_Lorg_altbeacon_beacon_Beacon_Handler ()
			{
				if (cb_copyBeaconFields_Lorg_altbeacon_beacon_Beacon_ == null)
					cb_copyBeaconFields_Lorg_altbeacon_beacon_Beacon_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CopyBeaconFields_Lorg_altbeacon_beacon_Beacon_);
				return cb_copyBeaconFields_Lorg_altbeacon_beacon_Beacon_;
			}

			static IntPtr n_CopyBeaconFields_Lorg_altbeacon_beacon_Beacon_ (IntPtr jnienv, IntPtr native__this, IntPtr native_beacon)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the Beacon argument owned by the Java caller without taking over its
				// reference.
				global::Org.Altbeacon.Beacon.Beacon beacon = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon> (native_beacon, JniHandleOwnership.DoNotTransfer);
				// Returns the Builder produced by the managed method as a local reference, so the
				// Java caller can keep chaining.
				return JNIEnv.ToLocalJniHandle (__this.CopyBeaconFields (beacon));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='copyBeaconFields' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.Beacon']]"
			[global::Android.Runtime.Register ("copyBeaconFields", "(Lorg/altbeacon/beacon/Beacon;)Lorg/altbeacon/beacon/Beacon$Builder;", "GetCopyBeaconFields_Lorg_altbeacon_beacon_Beacon_Handler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder CopyBeaconFields (global::Org.Altbeacon.Beacon.Beacon beacon)
			{
				const string __id = "copyBeaconFields.(Lorg/altbeacon/beacon/Beacon;)Lorg/altbeacon/beacon/Beacon$Builder;";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null beacon is sent as a zero handle.
				__args [0] = new JniArgumentValue ((beacon == null) ? IntPtr.Zero : ((global::Java.Lang.Object) beacon).Handle);
				// The returned Builder is captured before KeepAlive, so the beacon wrapper stays
				// reachable through the whole Java call.
				global::Org.Altbeacon.Beacon.Beacon.Builder __ret = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
					JniHandleOwnership.TransferLocalRef);
				global::System.GC.KeepAlive (beacon);
				return __ret;
			}

			/// <summary>
			/// Callback cache for the builder's setBeaconTypeCode; its delegate returns a Builder
			/// reference, unlike a plain setter.
			/// </summary>
			static Delegate cb_setBeaconTypeCode_I;
#pragma warning disable 0169
			static Delegate GetSetBeaconTypeCode_IHandler ()
			{
				if (cb_setBeaconTypeCode_I == null)
					cb_setBeaconTypeCode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetBeaconTypeCode_I);
				return cb_setBeaconTypeCode_I;
			}

			static IntPtr n_SetBeaconTypeCode_I (IntPtr jnienv, IntPtr native__this, int beaconTypeCode)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the Builder from the managed method as a local reference for chaining on
				// the Java side.
				return JNIEnv.ToLocalJniHandle (__this.SetBeaconTypeCode (beaconTypeCode));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setBeaconTypeCode' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("setBeaconTypeCode", "(I)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetBeaconTypeCode_IHandler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetBeaconTypeCode (int beaconTypeCode)
			{
				const string __id = "setBeaconTypeCode.(I)Lorg/altbeacon/beacon/Beacon$Builder;";

				// Sends the type code as an int and wraps whatever Builder reference Java returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (beaconTypeCode);
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
					JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Callback cache for setBluetoothAddress.
			/// </summary>
			static Delegate cb_setBluetoothAddress_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetBluetoothAddress_Ljava_lang_String_Handler ()
			{
				if (cb_setBluetoothAddress_Ljava_lang_String_ == null)
					cb_setBluetoothAddress_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetBluetoothAddress_Ljava_lang_String_);
				return cb_setBluetoothAddress_Ljava_lang_String_;
			}

			static IntPtr n_SetBluetoothAddress_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bluetoothAddress)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the caller's Java string without taking over its reference.
				string bluetoothAddress = JNIEnv.GetString (native_bluetoothAddress, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetBluetoothAddress (bluetoothAddress));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setBluetoothAddress' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setBluetoothAddress", "(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetBluetoothAddress_Ljava_lang_String_Handler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetBluetoothAddress (string bluetoothAddress)
			{
				const string __id = "setBluetoothAddress.(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;";
				// The Java string is made before the try, so a failure here leaves nothing to
				// delete.
				IntPtr native_bluetoothAddress = JNIEnv.NewString (bluetoothAddress);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_bluetoothAddress);
					// The returned Builder is wrapped inside the try, so the address string is
					// still valid for the whole Java call.
					return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
						JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs after the return value has been computed, releasing the temporary
					// string.
					JNIEnv.DeleteLocalRef (native_bluetoothAddress);
				}
			}

			/// <summary>
			/// Callback cache for setBluetoothName.
			/// </summary>
			static Delegate cb_setBluetoothName_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetBluetoothName_Ljava_lang_String_Handler ()
			{
				if (cb_setBluetoothName_Ljava_lang_String_ == null)
					cb_setBluetoothName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetBluetoothName_Ljava_lang_String_);
				return cb_setBluetoothName_Ljava_lang_String_;
			}

			static IntPtr n_SetBluetoothName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the Java name argument to a managed string without taking it over.
				string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetBluetoothName (name));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setBluetoothName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setBluetoothName", "(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetBluetoothName_Ljava_lang_String_Handler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetBluetoothName (string name)
			{
				const string __id = "setBluetoothName.(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;";
				// Same string lifetime as SetBluetoothAddress: created before the call, deleted in
				// the finally.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Wraps the Builder returned by setBluetoothName.
					return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
						JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			/// <summary>
			/// Callback cache for the builder's setDataFields.
			/// </summary>
			static Delegate cb_setDataFields_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetSetDataFields_Ljava_util_List_Handler ()
			{
				if (cb_setDataFields_Ljava_util_List_ == null)
					cb_setDataFields_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDataFields_Ljava_util_List_);
				return cb_setDataFields_Ljava_util_List_;
			}

			static IntPtr n_SetDataFields_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dataFields)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Views the caller's Java List as IList<Long> without taking over the reference.
				global::System.Collections.Generic.IList<global::Java.Lang.Long> dataFields = global::Android.Runtime.JavaList<global::Java.Lang.Long>.FromJniHandle (native_dataFields, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetDataFields (dataFields));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setDataFields' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.Long&gt;']]"
			[global::Android.Runtime.Register ("setDataFields", "(Ljava/util/List;)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetDataFields_Ljava_util_List_Handler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetDataFields (global::System.Collections.Generic.IList<global::Java.Lang.Long> dataFields)
			{
				const string __id = "setDataFields.(Ljava/util/List;)Lorg/altbeacon/beacon/Beacon$Builder;";
				// Turns the managed list into a Java List reference for the call.
				IntPtr native_dataFields = global::Android.Runtime.JavaList<global::Java.Lang.Long>.ToLocalJniHandle (dataFields);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_dataFields);
					// The result is stored in __ret inside the try so the finally can release the
					// list reference only after Java has returned.
					global::Org.Altbeacon.Beacon.Beacon.Builder __ret = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
						JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_dataFields);
					// Keeps the managed list alive until the list reference has been deleted.
					global::System.GC.KeepAlive (dataFields);
				}
			}

			/// <summary>
			/// Callback cache for the builder's setExtraDataFields, a separate field from Beacon's
			/// own setter cache of the same name.
			/// </summary>
			static Delegate cb_setExtraDataFields_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetSetExtraDataFields_Ljava_util_List_Handler ()
			{
				if (cb_setExtraDataFields_Ljava_util_List_ == null)
					cb_setExtraDataFields_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetExtraDataFields_Ljava_util_List_);
				return cb_setExtraDataFields_Ljava_util_List_;
			}

			static IntPtr n_SetExtraDataFields_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_extraDataFields)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::System.Collections.Generic.IList<global::Java.Lang.Long> extraDataFields = global::Android.Runtime.JavaList<global::Java.Lang.Long>.FromJniHandle (native_extraDataFields, JniHandleOwnership.DoNotTransfer);
				// Returns the Builder from the managed method for chaining on the Java side.
				return JNIEnv.ToLocalJniHandle (__this.SetExtraDataFields (extraDataFields));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setExtraDataFields' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.Long&gt;']]"
			[global::Android.Runtime.Register ("setExtraDataFields", "(Ljava/util/List;)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetExtraDataFields_Ljava_util_List_Handler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetExtraDataFields (global::System.Collections.Generic.IList<global::Java.Lang.Long> extraDataFields)
			{
				const string __id = "setExtraDataFields.(Ljava/util/List;)Lorg/altbeacon/beacon/Beacon$Builder;";
				// Same list lifetime handling as SetDataFields.
				IntPtr native_extraDataFields = global::Android.Runtime.JavaList<global::Java.Lang.Long>.ToLocalJniHandle (extraDataFields);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_extraDataFields);
					global::Org.Altbeacon.Beacon.Beacon.Builder __ret = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
						JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					// Deletes the temporary Java list reference once the call has finished.
					JNIEnv.DeleteLocalRef (native_extraDataFields);
					global::System.GC.KeepAlive (extraDataFields);
				}
			}

			/// <summary>
			/// Callback cache for setId1, which takes the identifier as a string.
			/// </summary>
			static Delegate cb_setId1_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetId1_Ljava_lang_String_Handler ()
			{
				if (cb_setId1_Ljava_lang_String_ == null)
					cb_setId1_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetId1_Ljava_lang_String_);
				return cb_setId1_Ljava_lang_String_;
			}

			static IntPtr n_SetId1_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id1String)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string id1String = JNIEnv.GetString (native_id1String, JniHandleOwnership.DoNotTransfer);
				// Returns the Builder from the managed SetId1 as a local reference.
				return JNIEnv.ToLocalJniHandle (__this.SetId1 (id1String));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setId1' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setId1", "(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetId1_Ljava_lang_String_Handler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetId1 (string id1String)
			{
				const string __id = "setId1.(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;";
				// The identifier text becomes a temporary Java string, released in the finally.
				IntPtr native_id1String = JNIEnv.NewString (id1String);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_id1String);
					// Wraps the Builder returned by setId1; any parsing of the string happens on
					// the Java side.
					return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
						JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_id1String);
				}
			}

			/// <summary>
			/// Callback cache for setId2.
			/// </summary>
			static Delegate cb_setId2_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetId2_Ljava_lang_String_Handler ()
			{
				if (cb_setId2_Ljava_lang_String_ == null)
					cb_setId2_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetId2_Ljava_lang_String_);
				return cb_setId2_Ljava_lang_String_;
			}

			static IntPtr n_SetId2_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id2String)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string id2String = JNIEnv.GetString (native_id2String, JniHandleOwnership.DoNotTransfer);
				// Same path as SetId1, for the second identifier.
				return JNIEnv.ToLocalJniHandle (__this.SetId2 (id2String));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setId2' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setId2", "(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetId2_Ljava_lang_String_Handler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetId2 (string id2String)
			{
				const string __id = "setId2.(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;";
				// Temporary Java string for the second identifier.
				IntPtr native_id2String = JNIEnv.NewString (id2String);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_id2String);
					return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
						JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_id2String);
				}
			}

			/// <summary>
			/// Callback cache for setId3.
			/// </summary>
			static Delegate cb_setId3_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetId3_Ljava_lang_String_Handler ()
			{
				if (cb_setId3_Ljava_lang_String_ == null)
					cb_setId3_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetId3_Ljava_lang_String_);
				return cb_setId3_Ljava_lang_String_;
			}

			static IntPtr n_SetId3_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id3String)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string id3String = JNIEnv.GetString (native_id3String, JniHandleOwnership.DoNotTransfer);
				// Same path as SetId1, for the third identifier.
				return JNIEnv.ToLocalJniHandle (__this.SetId3 (id3String));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setId3' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setId3", "(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetId3_Ljava_lang_String_Handler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetId3 (string id3String)
			{
				const string __id = "setId3.(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;";
				// Temporary Java string for the third identifier.
				IntPtr native_id3String = JNIEnv.NewString (id3String);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_id3String);
					return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
						JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_id3String);
				}
			}

			/// <summary>
			/// Callback cache for setIdentifiers.
			/// </summary>
			static Delegate cb_setIdentifiers_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetSetIdentifiers_Ljava_util_List_Handler ()
			{
				if (cb_setIdentifiers_Ljava_util_List_ == null)
					cb_setIdentifiers_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetIdentifiers_Ljava_util_List_);
				return cb_setIdentifiers_Ljava_util_List_;
			}

			static IntPtr n_SetIdentifiers_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_identifiers)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Views the caller's Java List as typed Identifier elements without taking it
				// over.
				global::System.Collections.Generic.IList<global::Org.Altbeacon.Beacon.Identifier> identifiers = global::Android.Runtime.JavaList<global::Org.Altbeacon.Beacon.Identifier>.FromJniHandle (native_identifiers, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetIdentifiers (identifiers));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setIdentifiers' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;org.altbeacon.beacon.Identifier&gt;']]"
			[global::Android.Runtime.Register ("setIdentifiers", "(Ljava/util/List;)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetIdentifiers_Ljava_util_List_Handler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetIdentifiers (global::System.Collections.Generic.IList<global::Org.Altbeacon.Beacon.Identifier> identifiers)
			{
				const string __id = "setIdentifiers.(Ljava/util/List;)Lorg/altbeacon/beacon/Beacon$Builder;";
				// Turns the managed identifier list into a Java List reference; it is released in
				// the finally.
				IntPtr native_identifiers = global::Android.Runtime.JavaList<global::Org.Altbeacon.Beacon.Identifier>.ToLocalJniHandle (identifiers);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_identifiers);
					// The result is captured inside the try so the list reference outlives the
					// Java call.
					global::Org.Altbeacon.Beacon.Beacon.Builder __ret = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
						JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_identifiers);
					// Keeps the managed list alive until the cleanup above has run.
					global::System.GC.KeepAlive (identifiers);
				}
			}

			/// <summary>
			/// Callback cache for setManufacturer.
			/// </summary>
			static Delegate cb_setManufacturer_I;
#pragma warning disable 0169
			static Delegate GetSetManufacturer_IHandler ()
			{
				if (cb_setManufacturer_I == null)
					cb_setManufacturer_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetManufacturer_I);
				return cb_setManufacturer_I;
			}

			static IntPtr n_SetManufacturer_I (IntPtr jnienv, IntPtr native__this, int manufacturer)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the Builder from the managed method for chaining.
				return JNIEnv.ToLocalJniHandle (__this.SetManufacturer (manufacturer));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setManufacturer' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("setManufacturer", "(I)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetManufacturer_IHandler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetManufacturer (int manufacturer)
			{
				const string __id = "setManufacturer.(I)Lorg/altbeacon/beacon/Beacon$Builder;";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The manufacturer code is passed as a plain int with nothing to release.
				__args [0] = new JniArgumentValue (manufacturer);
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
					JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Callback cache for setMultiFrameBeacon; its delegate takes a bool and returns a
			/// Builder reference.
			/// </summary>
			static Delegate cb_setMultiFrameBeacon_Z;
#pragma warning disable 0169
			static Delegate GetSetMultiFrameBeacon_ZHandler ()
			{
				if (cb_setMultiFrameBeacon_Z == null)
					cb_setMultiFrameBeacon_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetMultiFrameBeacon_Z);
				return cb_setMultiFrameBeacon_Z;
			}

			static IntPtr n_SetMultiFrameBeacon_Z (IntPtr jnienv, IntPtr native__this, bool multiFrameBeacon)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the Builder from the managed method for chaining.
				return JNIEnv.ToLocalJniHandle (__this.SetMultiFrameBeacon (multiFrameBeacon));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setMultiFrameBeacon' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::Android.Runtime.Register ("setMultiFrameBeacon", "(Z)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetMultiFrameBeacon_ZHandler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetMultiFrameBeacon (bool multiFrameBeacon)
			{
				const string __id = "setMultiFrameBeacon.(Z)Lorg/altbeacon/beacon/Beacon$Builder;";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The flag is packed as a JNI boolean to match (Z).
				__args [0] = new JniArgumentValue (multiFrameBeacon);
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
					JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Callback cache for setParserIdentifier.
			/// </summary>
			static Delegate cb_setParserIdentifier_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetParserIdentifier_Ljava_lang_String_Handler ()
			{
				if (cb_setParserIdentifier_Ljava_lang_String_ == null)
					cb_setParserIdentifier_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetParserIdentifier_Ljava_lang_String_);
				return cb_setParserIdentifier_Ljava_lang_String_;
			}

			static IntPtr n_SetParserIdentifier_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the caller's Java string without taking it over.
				string id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetParserIdentifier (id));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setParserIdentifier' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setParserIdentifier", "(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetParserIdentifier_Ljava_lang_String_Handler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetParserIdentifier (string id)
			{
				const string __id = "setParserIdentifier.(Ljava/lang/String;)Lorg/altbeacon/beacon/Beacon$Builder;";
				// Temporary Java string for the parser id, released after the call.
				IntPtr native_id = JNIEnv.NewString (id);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_id);
					return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
						JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_id);
				}
			}

			/// <summary>
			/// This Builder field is separate from Beacon's cb_setRssi_I: same name, different
			/// class, and this one's delegate returns a Builder reference.
			/// </summary>
			static Delegate cb_setRssi_I;
#pragma warning disable 0169
			static Delegate GetSetRssi_IHandler ()
			{
				if (cb_setRssi_I == null)
					cb_setRssi_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetRssi_I);
				return cb_setRssi_I;
			}

			static IntPtr n_SetRssi_I (IntPtr jnienv, IntPtr native__this, int rssi)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the Builder from the managed SetRssi for chaining.
				return JNIEnv.ToLocalJniHandle (__this.SetRssi (rssi));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setRssi' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("setRssi", "(I)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetRssi_IHandler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetRssi (int rssi)
			{
				const string __id = "setRssi.(I)Lorg/altbeacon/beacon/Beacon$Builder;";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The RSSI is passed as an int with nothing to release.
				__args [0] = new JniArgumentValue (rssi);
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
					JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Callback cache for the builder's setRunningAverageRssi; its delegate takes a double
			/// and returns a Builder reference.
			/// </summary>
			static Delegate cb_setRunningAverageRssi_D;
#pragma warning disable 0169
			static Delegate GetSetRunningAverageRssi_DHandler ()
			{
				if (cb_setRunningAverageRssi_D == null)
					cb_setRunningAverageRssi_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double, IntPtr>) n_SetRunningAverageRssi_D);
				return cb_setRunningAverageRssi_D;
			}

			static IntPtr n_SetRunningAverageRssi_D (IntPtr jnienv, IntPtr native__this, double rssi)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the Builder from the managed method for chaining.
				return JNIEnv.ToLocalJniHandle (__this.SetRunningAverageRssi (rssi));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setRunningAverageRssi' and count(parameter)=1 and parameter[1][@type='double']]"
			[global::Android.Runtime.Register ("setRunningAverageRssi", "(D)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetRunningAverageRssi_DHandler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetRunningAverageRssi (double rssi)
			{
				const string __id = "setRunningAverageRssi.(D)Lorg/altbeacon/beacon/Beacon$Builder;";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The average is passed as a double to match (D).
				__args [0] = new JniArgumentValue (rssi);
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
					JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Callback cache for setServiceUuid.
			/// </summary>
			static Delegate cb_setServiceUuid_I;
#pragma warning disable 0169
			static Delegate GetSetServiceUuid_IHandler ()
			{
				if (cb_setServiceUuid_I == null)
					cb_setServiceUuid_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetServiceUuid_I);
				return cb_setServiceUuid_I;
			}

			static IntPtr n_SetServiceUuid_I (IntPtr jnienv, IntPtr native__this, int serviceUuid)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the Builder from the managed method for chaining.
				return JNIEnv.ToLocalJniHandle (__this.SetServiceUuid (serviceUuid));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setServiceUuid' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("setServiceUuid", "(I)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetServiceUuid_IHandler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetServiceUuid (int serviceUuid)
			{
				const string __id = "setServiceUuid.(I)Lorg/altbeacon/beacon/Beacon$Builder;";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The service value is passed as an int.
				__args [0] = new JniArgumentValue (serviceUuid);
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
					JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Callback cache for setTxPower.
			/// </summary>
			static Delegate cb_setTxPower_I;
#pragma warning disable 0169
			static Delegate GetSetTxPower_IHandler ()
			{
				if (cb_setTxPower_I == null)
					cb_setTxPower_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetTxPower_I);
				return cb_setTxPower_I;
			}

			static IntPtr n_SetTxPower_I (IntPtr jnienv, IntPtr native__this, int txPower)
			{
				global::Org.Altbeacon.Beacon.Beacon.Builder __this = global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the Builder from the managed method for chaining.
				return JNIEnv.ToLocalJniHandle (__this.SetTxPower (txPower));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon.Builder']/method[@name='setTxPower' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("setTxPower", "(I)Lorg/altbeacon/beacon/Beacon$Builder;", "GetSetTxPower_IHandler")]
			public virtual unsafe global::Org.Altbeacon.Beacon.Beacon.Builder SetTxPower (int txPower)
			{
				const string __id = "setTxPower.(I)Lorg/altbeacon/beacon/Beacon$Builder;";

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The transmit power is passed as an int with nothing to release.
				__args [0] = new JniArgumentValue (txPower);
				return global::Java.Lang.Object.GetObject<global::Org.Altbeacon.Beacon.Beacon.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle,
					JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Builder's own table, bound to the Java class org/altbeacon/beacon/Beacon$Builder;
			/// the nested lookup reaches it before the outer Beacon table.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/Beacon$Builder", typeof (global::Org.Altbeacon.Beacon.Beacon.Builder));
		}

	}
}

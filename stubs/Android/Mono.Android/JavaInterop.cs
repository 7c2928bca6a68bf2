// Stand-in for the JNI plumbing of Mono.Android and Java.Interop (JniPeerMembers and friends,
// Android.Runtime's Register attribute, JNIEnv, JavaList). There is no JVM here: peer tables can
// be created, but any call that would go through JNI throws NotSupportedException.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Java.Interop
{
    /// <summary>
    /// Empty in this stub; in Java.Interop this interface also carries the peer's JNI reference,
    /// its peer members and its disposal and finalization hooks.
    /// </summary>
    public interface IJavaPeerable
    {
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    /// <summary>One JNI argument (jvalue): a union of the primitive kinds and an object handle.</summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        /// <summary>
        /// This stub only takes handle, int, double and bool arguments, while Java.Interop's jvalue
        /// also has constructors for the other JNI primitive kinds, such as char, short, long and
        /// float.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly IntPtr l;
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly int i;
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly double d;
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly byte z;

        public JniArgumentValue(IntPtr value) : this() { l = value; }
        public JniArgumentValue(int value) : this() { i = value; }
        public JniArgumentValue(double value) : this() { d = value; }
        public JniArgumentValue(bool value) : this() { z = value ? (byte)1 : (byte)0; }
    }

    internal static class NoJvm
    {
        public static Exception Call(string member)
        {
            return new NotSupportedException("No Java VM on this device stand-in: cannot call " + member + ".");
        }
    }

    public class JniType
    {
        public JniObjectReference PeerReference => throw NoJvm.Call("the Java class reference");
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(jniPeerTypeName);
            InstanceFields = new JniInstanceFields(jniPeerTypeName);
            StaticMethods = new JniStaticMethods(jniPeerTypeName);
            StaticFields = new JniStaticFields(jniPeerTypeName);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType => throw NoJvm.Call(JniPeerTypeName);
        public JniInstanceMethods InstanceMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniStaticFields StaticFields { get; }
    }

    public unsafe class JniInstanceMethods
    {
        private readonly string type;
        internal JniInstanceMethods(string type) { this.type = type; }

        private Exception No(string member) => NoJvm.Call(type + "." + member);

        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => throw No("<init>" + constructorSignature);
        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) => throw No("<init>" + constructorSignature);
        public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw No(encodedMember);
        public double InvokeVirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw No(encodedMember);
        public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw No(encodedMember);
        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw No(encodedMember);
        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw No(encodedMember);
    }

    public class JniInstanceFields
    {
        private readonly string type;
        internal JniInstanceFields(string type) { this.type = type; }

        private Exception No(string member) => NoJvm.Call(type + "." + member);

        public int GetInt32Value(string encodedMember, IJavaPeerable self) => throw No(encodedMember);
        public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => throw No(encodedMember);
        public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => throw No(encodedMember);
        public void SetValue(string encodedMember, IJavaPeerable self, int value) => throw No(encodedMember);
        public void SetValue(string encodedMember, IJavaPeerable self, bool value) => throw No(encodedMember);
        public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => throw No(encodedMember);
    }

    public unsafe class JniStaticMethods
    {
        private readonly string type;
        internal JniStaticMethods(string type) { this.type = type; }

        private Exception No(string member) => NoJvm.Call(type + "." + member);

        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => throw No(encodedMember);
        public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) => throw No(encodedMember);
        public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => throw No(encodedMember);
    }

    public class JniStaticFields
    {
        private readonly string type;
        internal JniStaticFields(string type) { this.type = type; }

        private Exception No(string member) => NoJvm.Call(type + "." + member);

        public JniObjectReference GetObjectValue(string encodedMember) => throw No(encodedMember);
        public bool GetBooleanValue(string encodedMember) => throw No(encodedMember);
        public void SetValue(string encodedMember, JniObjectReference value) => throw No(encodedMember);
        public void SetValue(string encodedMember, bool value) => throw No(encodedMember);
    }
}

namespace Android.Runtime
{
    using Java.Interop;

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>Marks code the Xamarin linker must keep; there is no linker here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
        public bool Conditional { get; set; }
    }

    /// <summary>Resource ids are constants here, so there is nothing to update.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    public static class JNIEnv
    {
        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            if (value == null || value.Handle == IntPtr.Zero)
                return IntPtr.Zero;
            throw NoJvm.Call("JNIEnv.NewLocalRef");
        }

        /// <summary>
        /// Does nothing here; Mono.Android deletes the JNI local reference. ToLocalJniHandle in
        /// this stub returns IntPtr.Zero or throws, so no handle ever needs releasing.
        /// </summary>
        public static void DeleteLocalRef(IntPtr handle)
        {
        }

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            if (value == IntPtr.Zero)
                return null;
            throw NoJvm.Call("JNIEnv.GetStringChars");
        }

        public static IntPtr NewString(string text)
        {
            if (text == null)
                return IntPtr.Zero;
            throw NoJvm.Call("JNIEnv.NewString");
        }
    }

    public static class JNINativeWrapper
    {
        /// <summary>The real one wraps the callback in exception marshalling; here it is returned as is.</summary>
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }

    /// <summary>
    /// This stub is a static class with only the handle conversions. In Mono.Android, JavaList is a
    /// Java.Lang.Object that implements IList over a java.util list, so callers can create one and
    /// use it as a list.
    /// </summary>
    public static class JavaList
    {
        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return null;
            throw NoJvm.Call("java.util.List");
        }

        public static IntPtr ToLocalJniHandle(IList items)
        {
            if (items == null)
                return IntPtr.Zero;
            throw NoJvm.Call("java.util.ArrayList.<init>");
        }
    }

    /// <summary>
    /// Static here as well. In Mono.Android, JavaList&lt;T&gt; is an instance type that derives
    /// from JavaList and implements IList&lt;T&gt;.
    /// </summary>
    public static class JavaList<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return null;
            throw NoJvm.Call("java.util.List");
        }

        public static IntPtr ToLocalJniHandle(IList<T> items)
        {
            if (items == null)
                return IntPtr.Zero;
            throw NoJvm.Call("java.util.ArrayList.<init>");
        }
    }
}

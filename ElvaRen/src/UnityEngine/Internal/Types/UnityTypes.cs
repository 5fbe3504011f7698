/*
 * Maps a fixed list of application types to runtime type descriptors. Each sealed class derives
 * from RuntimeTypeInfoBase and covers exactly one System.Type. Every class overrides GetSystemType
 * with a typeof expression. Classes whose type can be built also override CreateInstance: most
 * call a constructor taking UIntPtr.Zero, a few call a parameterless constructor, and two abstract
 * types return null. The classes hold no fields and share no state, so calls need no particular
 * order, and each CreateInstance call evaluates its new expression afresh. Classes that leave out
 * CreateInstance fall back to whatever RuntimeTypeInfoBase provides.
 */
namespace UnityEngine.Internal.Types {
  using System;
  /// <summary>
  /// Each binding pairs CreateInstance with GetSystemType, and both must name the same type, or a
  /// caller gets an object that does not match the Type it was told about. This UserProfile is the
  /// one under Lift.Infrastructure. The one under Lift.Infrastructure.XboxLive is a different type
  /// with its own binding below.
  /// </summary>
  public sealed class UserProfileTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    /// <summary>
    /// The object is built through a constructor that takes a UIntPtr, with UIntPtr.Zero as the
    /// argument. Every entry below that passes UIntPtr.Zero relies on its type keeping such a
    /// constructor. Removing or changing it breaks only the matching binding.
    /// </summary>
    public override object CreateInstance() { return new global::Lift.Infrastructure.UserProfile(UIntPtr.Zero); }
    /// <summary>
    /// typeof here has no global:: prefix, unlike the constructor call above. Inside namespace
    /// UnityEngine.Internal.Types, the name Lift is looked up through the enclosing namespaces
    /// first. Both sides name the same type only while no namespace called Lift exists under
    /// UnityEngine.
    /// </summary>
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.UserProfile); }
  }
  /// <summary>
  /// The interface entries leave CreateInstance to the base class, but this entry overrides it to
  /// return null explicitly. A caller must test the result for null before using it, since any
  /// member access on it throws NullReferenceException.
  /// </summary>
  public sealed class VersionDataBaseTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return null; /* VersionDataBase is abstract: only its subclasses have instances. */ }
    /// <summary>
    /// typeof yields exactly VersionDataBase and never a subclass. Comparing a subclass instance's
    /// GetType() against this value with == does not match, so such a check needs
    /// Type.IsAssignableFrom instead.
    /// </summary>
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.VersionDataBase); }
  }
  /// <summary>
  /// Interface entries such as this one override only GetSystemType. An interface cannot be
  /// constructed, so there is nothing for CreateInstance to return. Enums, delegates, static
  /// classes, attributes and closed generics below follow the same pattern.
  /// </summary>
  public sealed class IXboxLiveTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.XboxLive.IXboxLive); }
  }
  /// <summary>
  /// IXboxLiveLogOut is a separate interface Type from IXboxLive. A class that implements both
  /// still exposes two distinct interface Types, so each interface needs an entry of its own.
  /// </summary>
  public sealed class IXboxLiveLogOutTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.XboxLive.IXboxLiveLogOut); }
  }
  /// <summary>
  /// LogInOutError is built here through its UIntPtr constructor, while its nested SuggestedAction
  /// further down gets only a Type. The outer and nested entries are independent, and neither one
  /// reaches the other.
  /// </summary>
  public sealed class LogInOutErrorTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.Infrastructure.XboxLive.LogInOutError(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.XboxLive.LogInOutError); }
  }
  public sealed class LogInOutErrorSuggestedActionTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    /// <summary>
    /// This is a nested type of LogInOutError. It gets its own entry, separate from the outer
    /// class, because a nested type is a distinct System.Type.
    /// </summary>
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.XboxLive.LogInOutError.SuggestedAction); }
  }
  /// <summary>
  /// LogInStatus and LogOutStatus are two types in the same namespace with entries of matching
  /// shape. Each constructor call and typeof must stay paired with its own type, not with its
  /// sibling's.
  /// </summary>
  public sealed class LogInStatusTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.Infrastructure.XboxLive.LogInStatus(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.XboxLive.LogInStatus); }
  }
  public sealed class LogOutStatusTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.Infrastructure.XboxLive.LogOutStatus(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.XboxLive.LogOutStatus); }
  }
  /// <summary>
  /// The binding name carries an XboxLive prefix, but the type itself is named Manager. To locate
  /// this entry, search for Lift.Infrastructure.XboxLive.Manager rather than for the binding name.
  /// </summary>
  public sealed class XboxLiveManagerTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.Infrastructure.XboxLive.Manager(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.XboxLive.Manager); }
  }
  /// <summary>
  /// This is the XboxLive UserProfile, a different type from Lift.Infrastructure.UserProfile at the
  /// top. The binding names differ so the two classes do not clash in this namespace.
  /// </summary>
  public sealed class XboxLiveUserProfileTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    /// <summary>
    /// Both the constructor call and typeof spell out the XboxLive segment. If that segment were
    /// dropped from both, they would bind Lift.Infrastructure.UserProfile instead, and the class
    /// would still compile, because that type also has a UIntPtr constructor.
    /// </summary>
    public override object CreateInstance() { return new global::Lift.Infrastructure.XboxLive.UserProfile(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.XboxLive.UserProfile); }
  }
  /// <summary>
  /// XboxLiveEditorStub is bound like any other class here, with a UIntPtr constructor and its own
  /// Type. Nothing in this entry restricts it to one build or platform.
  /// </summary>
  public sealed class XboxLiveEditorStubTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.Infrastructure.XboxLive.XboxLiveEditorStub(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.XboxLive.XboxLiveEditorStub); }
  }
  /// <summary>
  /// WaitForNextUpdate sits in the YieldInstructions namespace next to WaitForSeconds. Its Type
  /// differs from that of any engine yield instruction sharing a simple name with it.
  /// </summary>
  public sealed class WaitForNextUpdateTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.Infrastructure.YieldInstructions.WaitForNextUpdate(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.YieldInstructions.WaitForNextUpdate); }
  }
  /// <summary>
  /// The constructor call is fully qualified, so it never resolves to UnityEngine.WaitForSeconds. A
  /// shortened name inside this UnityEngine.* namespace could bind to the engine's own class
  /// instead.
  /// </summary>
  public sealed class WaitForSecondsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.Infrastructure.YieldInstructions.WaitForSeconds(UIntPtr.Zero); }
    /// <summary>
    /// typeof starts from Lift without global::, so Lift must resolve through the enclosing
    /// namespaces. What keeps it away from UnityEngine.WaitForSeconds is the full
    /// Lift.Infrastructure.YieldInstructions path, not the simple name.
    /// </summary>
    public override System.Type GetSystemType() { return typeof(Lift.Infrastructure.YieldInstructions.WaitForSeconds); }
  }
  /// <summary>
  /// ISaveLoad sits directly in Lift rather than in Lift.Infrastructure, and as an interface it
  /// gets only a Type. The SaveLoad classes further down each have their own entries.
  /// </summary>
  public sealed class ISaveLoadTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.ISaveLoad); }
  }
  /// <summary>
  /// KeyValueStorage and KeyValueStorageInsertMode are both top-level types in Lift. The second is
  /// not nested in the first, which is why its typeof names it directly under Lift.
  /// </summary>
  public sealed class KeyValueStorageTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.KeyValueStorage(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.KeyValueStorage); }
  }
  public sealed class KeyValueStorageInsertModeTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.KeyValueStorageInsertMode); }
  }
  /// <summary>
  /// ListExtensions gets only a Type and no CreateInstance override. Any request to this class for
  /// an instance is answered by RuntimeTypeInfoBase.
  /// </summary>
  public sealed class ListExtensionsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.ListExtensions); }
  }
  /// <summary>
  /// Each closed generic is its own System.Type. ManualSingleton&lt;InputManager&gt; and
  /// ManualSingleton&lt;GameObjectPool&gt; therefore need separate entries, and a new type argument
  /// needs a new entry.
  /// </summary>
  public sealed class ManualSingletonInputManagerTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    /// <summary>
    /// global::InputManager forces lookup from the root namespace, so a same-named type under
    /// UnityEngine cannot be picked up instead.
    /// </summary>
    public override System.Type GetSystemType() { return typeof(Lift.ManualSingleton<global::InputManager>); }
  }
  /// <summary>
  /// The type argument is anchored at global::, but the generic definition Lift.ManualSingleton is
  /// not. Only the argument is protected from lookup through the enclosing UnityEngine namespaces.
  /// </summary>
  public sealed class ManualSingletonGameObjectPoolTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.ManualSingleton<global::Lift.GameObjectPool>); }
  }
  /// <summary>
  /// PrefabCache is a root-namespace type, so its type argument starts at global:: with no Lift
  /// qualifier, unlike GameObjectPool in the entry above.
  /// </summary>
  public sealed class ManualSingletonPrefabCacheTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.ManualSingleton<global::PrefabCache>); }
  }
  /// <summary>
  /// Like the other closed generics, this entry has no CreateInstance, so
  /// ManualSingleton&lt;TemporaryDataStore&gt; is reported only as a Type. TemporaryDataStore
  /// itself has no entry in this list.
  /// </summary>
  public sealed class ManualSingletonTemporaryDataStoreTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.ManualSingleton<global::TemporaryDataStore>); }
  }
  /// <summary>
  /// Maths gets only a Type, yet its nested FloatRange and LineSegment are constructible and have
  /// their own entries below. An entry for an outer class does nothing for its nested types.
  /// </summary>
  public sealed class MathsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.Maths); }
  }
  /// <summary>
  /// FloatRange is reached as the nested type Lift.Maths.FloatRange and built through the UIntPtr
  /// constructor. LineSegment, declared beside it, uses the parameterless form instead.
  /// </summary>
  public sealed class FloatRangeTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.Maths.FloatRange(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.Maths.FloatRange); }
  }
  /// <summary>
  /// This entry and a few others call a parameterless constructor rather than the UIntPtr one. The
  /// type must keep an accessible parameterless constructor, or this line stops compiling.
  /// </summary>
  public sealed class LineSegmentTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    /// <summary>
    /// If LineSegment is a value type, new with no arguments yields its default value boxed into
    /// object. If it is a class, its parameterless constructor runs. Either way, each call returns
    /// a separate object.
    /// </summary>
    public override object CreateInstance() { return new global::Lift.Maths.LineSegment(); }
    public override System.Type GetSystemType() { return typeof(Lift.Maths.LineSegment); }
  }
  /// <summary>
  /// NotificationCentre is constructible here, while the nested NotificationCallback in the next
  /// entry gets only a Type.
  /// </summary>
  public sealed class NotificationCentreTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.NotificationCentre(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.NotificationCentre); }
  }
  /// <summary>
  /// The binding name shortens NotificationCallback to Callback, but the typeof names the full
  /// nested type NotificationCentre.NotificationCallback.
  /// </summary>
  public sealed class NotificationCentreCallbackTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.NotificationCentre.NotificationCallback); }
  }
  /// <summary>
  /// SaveLoadCrypto, SaveLoadEncrypted, SaveLoadEncryptedArchive and SaveLoadObject each get their
  /// own entry and their own UIntPtr constructor call. Even where one of them derives from another,
  /// typeof of the derived class is a different Type from its base.
  /// </summary>
  public sealed class SaveLoadCryptoTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.SaveLoadCrypto(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.SaveLoadCrypto); }
  }
  public sealed class SaveLoadEncryptedTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.SaveLoadEncrypted(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.SaveLoadEncrypted); }
  }
  /// <summary>
  /// Each SaveLoad entry creates a new object on every call. Nothing here caches or reuses an
  /// instance between CreateInstance calls.
  /// </summary>
  public sealed class SaveLoadEncryptedArchiveTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.SaveLoadEncryptedArchive(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.SaveLoadEncryptedArchive); }
  }
  public sealed class SaveLoadObjectTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.SaveLoadObject(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.SaveLoadObject); }
  }
  /// <summary>
  /// SaveLoadResult gets only a Type, with no CreateInstance override, unlike the SaveLoad classes
  /// just above it.
  /// </summary>
  public sealed class SaveLoadResultTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.SaveLoadResult); }
  }
  public sealed class SearchTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.Search); }
  }
  /// <summary>
  /// This uses Singleton, not ManualSingleton, so it is a different generic type definition from
  /// the four entries above.
  /// </summary>
  public sealed class SingletonLocalizationExtTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    /// <summary>
    /// LocalizationExt also has its own entry further down. Singleton&lt;LocalizationExt&gt; and
    /// LocalizationExt are unrelated Types as far as typeof is concerned, so changing one entry
    /// does not update the other.
    /// </summary>
    public override System.Type GetSystemType() { return typeof(Lift.Singleton<global::LocalizationExt>); }
  }
  public sealed class StripGeneratorTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.StripGenerator(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.StripGenerator); }
  }
  /// <summary>
  /// SystemInfoExtras is constructible, while its nested HandHeldType in the next entry is reported
  /// only as a Type.
  /// </summary>
  public sealed class SystemInfoExtrasTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.SystemInfoExtras(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.SystemInfoExtras); }
  }
  public sealed class HandHeldTypeTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.SystemInfoExtras.HandHeldType); }
  }
  /// <summary>
  /// Timer is qualified from Lift in both the constructor call and typeof. The simple name Timer is
  /// therefore never looked up against the using System directive at the top of the namespace.
  /// </summary>
  public sealed class TimerTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.Timer(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.Timer); }
  }
  /// <summary>
  /// The binding and the type share the spelling TransformExtentions, so a search for this entry
  /// must use that spelling.
  /// </summary>
  public sealed class TransformExtentionsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.TransformExtentions); }
  }
  /// <summary>
  /// UnityUtils is constructible, and Utils in the next entry is not. They are distinct types in
  /// Lift with separate entries.
  /// </summary>
  public sealed class UnityUtilsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Lift.UnityUtils(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(Lift.UnityUtils); }
  }
  public sealed class UtilsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.Utils); }
  }
  public sealed class Vector3ExtensionsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(Lift.Vector3Extensions); }
  }
  /// <summary>
  /// From here on the types live in the root namespace. Both the constructor call and typeof use
  /// global::, so no namespace under UnityEngine can supply a type of the same name.
  /// </summary>
  public sealed class LoadingScreenEntryTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::LoadingScreenEntry(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::LoadingScreenEntry); }
  }
  public sealed class LoadSceneTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::LoadScene(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::LoadScene); }
  }
  /// <summary>
  /// Localization, LocalizationExt and LocalizationExtensions are three distinct types. Only the
  /// first two are constructible here.
  /// </summary>
  public sealed class LocalizationTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Localization(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::Localization); }
  }
  public sealed class LocalizationExtTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::LocalizationExt(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::LocalizationExt); }
  }
  public sealed class LocalizationExtensionsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::LocalizationExtensions); }
  }
  public sealed class LockWorldTransformTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::LockWorldTransform(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::LockWorldTransform); }
  }
  /// <summary>
  /// Log is constructible here. LogMessage further down is a root-level type, not nested in Log,
  /// and is bound on its own.
  /// </summary>
  public sealed class LogTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Log(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::Log); }
  }
  /// <summary>
  /// Log.Category, Level and Options are nested in Log, and each needs its own entry alongside the
  /// one for Log itself.
  /// </summary>
  public sealed class LogCategoryTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::Log.Category); }
  }
  public sealed class LogLevelTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::Log.Level); }
  }
  public sealed class LogOptionsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::Log.Options); }
  }
  /// <summary>
  /// The typeof has no Log prefix, which shows LogMessage is top-level. Changes to the Log entries
  /// above leave this entry untouched.
  /// </summary>
  public sealed class LogMessageTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::LogMessage(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::LogMessage); }
  }
  /// <summary>
  /// The two follow-cam controllers and LookAtTaggedTarget are separate types whose entries have
  /// the same shape. Copying one entry to make another requires changing both the constructor call
  /// and the typeof.
  /// </summary>
  public sealed class LookAtAndFollowCamControllerTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::LookAtAndFollowCamController(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::LookAtAndFollowCamController); }
  }
  public sealed class LookAtTaggedTargetTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::LookAtTaggedTarget(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::LookAtTaggedTarget); }
  }
  public sealed class LookAwayAndFollowCamControllerTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::LookAwayAndFollowCamController(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::LookAwayAndFollowCamController); }
  }
  /// <summary>
  /// global::MainCamera names the root-namespace type, so it cannot resolve to anything declared
  /// under the enclosing UnityEngine namespaces.
  /// </summary>
  public sealed class MainCameraTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MainCamera(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MainCamera); }
  }
  public sealed class MaterialBatchTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MaterialBatch(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MaterialBatch); }
  }
  public sealed class MaterializeAfterRespawnActionTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MaterializeAfterRespawnAction(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MaterializeAfterRespawnAction); }
  }
  /// <summary>
  /// MathUtils gets only a Type. It is a root-namespace type, distinct from Lift.Maths above and
  /// from Matrix in the next entry.
  /// </summary>
  public sealed class MathUtilsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::MathUtils); }
  }
  /// <summary>
  /// Matrix is written with global::, which makes it the root-namespace Matrix rather than any
  /// Matrix declared under the enclosing UnityEngine namespaces.
  /// </summary>
  public sealed class MatrixTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Matrix(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::Matrix); }
  }
  public sealed class MecanimTesterTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MecanimTester(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MecanimTester); }
  }
  /// <summary>
  /// AnimatorInput is nested in MecanimTester and has its own UIntPtr constructor call. The outer
  /// MecanimTester entry does not create it.
  /// </summary>
  public sealed class MecanimTesterAnimatorInputTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MecanimTester.AnimatorInput(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MecanimTester.AnimatorInput); }
  }
  /// <summary>
  /// The suffix TypeEnum keeps this binding's name apart from
  /// MecanimTesterAnimatorInputTypeBinding, which binds the enclosing AnimatorInput class.
  /// </summary>
  public sealed class MecanimTesterAnimatorInputTypeEnumTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    /// <summary>
    /// InputType is nested two levels deep, inside AnimatorInput inside MecanimTester, so the
    /// typeof must spell out the full chain.
    /// </summary>
    public override System.Type GetSystemType() { return typeof(global::MecanimTester.AnimatorInput.InputType); }
  }
  /// <summary>
  /// MeshBuilder and its nested Edge, Triangle, Vertex and Mesh are constructible, while the nested
  /// BuildData gets only a Type. Each nested type has its own entry.
  /// </summary>
  public sealed class MeshBuilderTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MeshBuilder(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MeshBuilder); }
  }
  public sealed class MeshBuilderBuildDataTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    /// <summary>
    /// BuildData has no CreateInstance override, so requests for an instance of it go to
    /// RuntimeTypeInfoBase, even though its sibling nested types are built here.
    /// </summary>
    public override System.Type GetSystemType() { return typeof(global::MeshBuilder.BuildData); }
  }
  public sealed class MeshBuilderEdgeTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MeshBuilder.Edge(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MeshBuilder.Edge); }
  }
  /// <summary>
  /// MeshBuilder.Mesh is the nested game type, written with global:: so it cannot be confused with
  /// UnityEngine.Mesh.
  /// </summary>
  public sealed class MeshBuilderMeshTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MeshBuilder.Mesh(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MeshBuilder.Mesh); }
  }
  public sealed class MeshBuilderTriangleTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MeshBuilder.Triangle(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MeshBuilder.Triangle); }
  }
  public sealed class MeshBuilderVertexTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MeshBuilder.Vertex(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MeshBuilder.Vertex); }
  }
  /// <summary>
  /// MeshCombineUtility, its nested MeshInstance and the array MeshInstance[] each map to a
  /// different System.Type, so three entries cover this one class.
  /// </summary>
  public sealed class MeshCombineUtilityTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MeshCombineUtility(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MeshCombineUtility); }
  }
  public sealed class MeshCombineUtilityMeshInstanceTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    /// <summary>
    /// This uses a parameterless construction, unlike the UIntPtr form used by its outer class
    /// MeshCombineUtility.
    /// </summary>
    public override object CreateInstance() { return new global::MeshCombineUtility.MeshInstance(); }
    public override System.Type GetSystemType() { return typeof(global::MeshCombineUtility.MeshInstance); }
  }
  /// <summary>
  /// An array type is a distinct System.Type from its element type. MeshInstance[] therefore needs
  /// this entry in addition to the MeshInstance one. It has no CreateInstance, since no array
  /// length is given here.
  /// </summary>
  public sealed class MeshCombineUtilityMeshInstanceArrayTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::MeshCombineUtility.MeshInstance[]); }
  }
  /// <summary>
  /// The binding name MeshElement does not match the type name meshElement_t. Search for the type
  /// name, not the binding name, when locating this entry.
  /// </summary>
  public sealed class MeshElementTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    /// <summary>
    /// Built with the parameterless form, as with LineSegment and MeshCombineUtility.MeshInstance.
    /// </summary>
    public override object CreateInstance() { return new global::meshElement_t(); }
    public override System.Type GetSystemType() { return typeof(global::meshElement_t); }
  }
  /// <summary>
  /// MeshElementGroup uses the UIntPtr form, while meshElement_t just above uses the parameterless
  /// one. The two entries depend on different constructors.
  /// </summary>
  public sealed class MeshElementGroupTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MeshElementGroup(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MeshElementGroup); }
  }
  /// <summary>
  /// MeshElementGroup.triangle_t and MeshUtilities.triangle_t share a simple name but are different
  /// nested types. Each needs its own binding, and the binding names carry the outer class to keep
  /// them apart.
  /// </summary>
  public sealed class MeshElementGroupTriangleTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::MeshElementGroup.triangle_t); }
  }
  /// <summary>
  /// MeshTools is constructible, and its nested MeshFlags in the next entry gets only a Type.
  /// </summary>
  public sealed class MeshToolsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MeshTools(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MeshTools); }
  }
  public sealed class MeshToolsMeshFlagsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::MeshTools.MeshFlags); }
  }
  /// <summary>
  /// MeshUtilities is built through the UIntPtr form. Its nested triangle_t follows as a Type-only
  /// entry.
  /// </summary>
  public sealed class MeshUtilitiesTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MeshUtilities(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MeshUtilities); }
  }
  public sealed class MeshUtilitiesTriangleTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::MeshUtilities.triangle_t); }
  }
  /// <summary>
  /// MessageCondition and the OnCreatureKilled, OnSectionEnter, OnTentacleBounce and
  /// OnTentacleConnect conditions further down each have a separate entry, because typeof treats
  /// related types as unrelated Types.
  /// </summary>
  public sealed class MessageConditionTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MessageCondition(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MessageCondition); }
  }
  /// <summary>
  /// MetroKeyboardLink is constructible, its nested BoundHandler gets only a Type, and the
  /// top-level MetroKeyboardLinkState also gets only a Type.
  /// </summary>
  public sealed class MetroKeyboardLinkTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MetroKeyboardLink(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MetroKeyboardLink); }
  }
  public sealed class MetroKeyboardLinkBoundHandlerTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::MetroKeyboardLink.BoundHandler); }
  }
  /// <summary>
  /// MetroKeyboardLinkState is a top-level type, not nested in MetroKeyboardLink. That is why the
  /// typeof has no outer-class qualifier, unlike the BoundHandler entry above.
  /// </summary>
  public sealed class MetroKeyboardLinkStateTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::MetroKeyboardLinkState); }
  }
  public sealed class MobileBloomTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MobileBloom(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MobileBloom); }
  }
  public sealed class MotionTrackerTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MotionTracker(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MotionTracker); }
  }
  public sealed class MouseOrTouchGOActivatorTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MouseOrTouchGOActivator(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MouseOrTouchGOActivator); }
  }
  /// <summary>
  /// Like the other parameterless entries, this depends on a public parameterless constructor
  /// rather than the UIntPtr one.
  /// </summary>
  public sealed class MouseTouchWrapperTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MouseTouchWrapper(); }
    public override System.Type GetSystemType() { return typeof(global::MouseTouchWrapper); }
  }
  /// <summary>
  /// MouseTouchWrapperUpdater uses the UIntPtr form, right after MouseTouchWrapper used the
  /// parameterless one. The two neighbouring entries depend on different constructors and must be
  /// checked separately when either type changes.
  /// </summary>
  public sealed class MouseTouchWrapperUpdaterTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MouseTouchWrapperUpdater(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MouseTouchWrapperUpdater); }
  }
  /// <summary>
  /// The three MoveTo entries bind distinct action types with the same UIntPtr pattern.
  /// MoveToPositionAndReturn is not nested in MoveToPositionAction, despite the shared prefix.
  /// </summary>
  public sealed class MoveToPositionActionTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MoveToPositionAction(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MoveToPositionAction); }
  }
  public sealed class MoveToPositionAndReturnTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MoveToPositionAndReturn(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MoveToPositionAndReturn); }
  }
  public sealed class MoveToRelativePositionActionTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MoveToRelativePositionAction(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MoveToRelativePositionAction); }
  }
  public sealed class MultiplierHUDTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MultiplierHUD(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MultiplierHUD); }
  }
  public sealed class MusicToggleTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::MusicToggle(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::MusicToggle); }
  }
  public sealed class NameToLabelTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::NameToLabel(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::NameToLabel); }
  }
  /// <summary>
  /// NGUIDebug, NGuiEventsToPlaymakerFsmEvents and NGUIPlayMakerListener are constructible, while
  /// NGUIMath, NGUIText and NGUITools get only a Type. The casing NGui and Playmaker in one name
  /// must be matched exactly.
  /// </summary>
  public sealed class NGUIDebugTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::NGUIDebug(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::NGUIDebug); }
  }
  public sealed class NGuiEventsToPlaymakerFsmEventsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::NGuiEventsToPlaymakerFsmEvents(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::NGuiEventsToPlaymakerFsmEvents); }
  }
  public sealed class NGUIMathTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::NGUIMath); }
  }
  public sealed class NGUIPlayMakerListenerTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::NGUIPlayMakerListener(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::NGUIPlayMakerListener); }
  }
  public sealed class NGUITextTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::NGUIText); }
  }
  /// <summary>
  /// GlyphInfo is nested in NGUIText and is constructible, even though NGUIText itself has no
  /// CreateInstance override. SymbolStyle, also nested in NGUIText, gets only a Type.
  /// </summary>
  public sealed class NGUITextGlyphInfoTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::NGUIText.GlyphInfo(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::NGUIText.GlyphInfo); }
  }
  public sealed class NGUITextSymbolStyleTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::NGUIText.SymbolStyle); }
  }
  public sealed class NGUIToolsTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::NGUITools); }
  }
  public sealed class NotificationsToggleTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::NotificationsToggle(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::NotificationsToggle); }
  }
  public sealed class OBBTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::OBB(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::OBB); }
  }
  public sealed class OctaHedronTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::OctaHedron(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::OctaHedron); }
  }
  /// <summary>
  /// OfferRule returns null from CreateInstance, while OfferRuleWithChance just below is
  /// constructible. A caller that needs a usable instance has to go through a concrete entry such
  /// as that one.
  /// </summary>
  public sealed class OfferRuleTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return null; /* OfferRule is abstract: only its subclasses have instances. */ }
    public override System.Type GetSystemType() { return typeof(global::OfferRule); }
  }
  public sealed class OfferRuleWithChanceTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::OfferRuleWithChance(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::OfferRuleWithChance); }
  }
  /// <summary>
  /// Each condition entry here is built with UIntPtr.Zero and reports its own Type. A new condition
  /// type needs a new class with a matching pair of overrides.
  /// </summary>
  public sealed class OnCreatureKilledConditionTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::OnCreatureKilledCondition(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::OnCreatureKilledCondition); }
  }
  public sealed class OnSectionEnterConditionTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::OnSectionEnterCondition(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::OnSectionEnterCondition); }
  }
  public sealed class OnTentacleBounceConditionTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::OnTentacleBounceCondition(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::OnTentacleBounceCondition); }
  }
  public sealed class OnTentacleConnectConditionTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::OnTentacleConnectCondition(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::OnTentacleConnectCondition); }
  }
  /// <summary>
  /// The constructor call with a UIntPtr argument shows that OnWillRenderDelegate is constructed
  /// like the other classes here, so it keeps a CreateInstance override, unlike the Type-only
  /// entries.
  /// </summary>
  public sealed class OnWillRenderDelegateTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::OnWillRenderDelegate(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::OnWillRenderDelegate); }
  }
  /// <summary>
  /// OrganizeSceneHierachy is constructible, and its nested Folder gets only a Type. Both the
  /// binding and the type use the spelling Hierachy.
  /// </summary>
  public sealed class OrganizeSceneHierachyTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::OrganizeSceneHierachy(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::OrganizeSceneHierachy); }
  }
  public sealed class OrganizeSceneHierachyFolderTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::OrganizeSceneHierachy.Folder); }
  }
  /// <summary>
  /// Only the Type is returned for this attribute. No instance is created here.
  /// </summary>
  public sealed class OverwriteObjectOnSyncAttributeTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override System.Type GetSystemType() { return typeof(global::OverwriteObjectOnSyncAttribute); }
  }
  public sealed class OwnedItemFilterTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::OwnedItemFilter(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::OwnedItemFilter); }
  }
  public sealed class PaletteTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Palette(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::Palette); }
  }
  /// <summary>
  /// PaletteData is nested in Palette and built with the same UIntPtr.Zero constructor form as its
  /// outer class. The two entries must be kept in step if either constructor changes.
  /// </summary>
  public sealed class PaletteDataTypeBinding : UnityEngine.Internal.RuntimeTypeInfoBase {
    public override object CreateInstance() { return new global::Palette.PaletteData(UIntPtr.Zero); }
    public override System.Type GetSystemType() { return typeof(global::Palette.PaletteData); }
  }
}

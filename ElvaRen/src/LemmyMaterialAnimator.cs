/*
 * Tints one material shared by a set of renderers from two animator float parameters. Awake copies
 * the assigned material, gives the copy to every renderer in bodyRenderers and paints it
 * bodyColor. Each Update then blends bodyColor toward healthColor and pickupColor by the
 * animator's "healthColor" and "pickupCoin" values, and writes the result only when it differs
 * from the cached currentBodyColor. The serialize, deserialize and remap methods move the
 * inspector fields through SerializedStateWriter, SerializedStateReader and PPtrRemapper in one
 * fixed order. The static Invoke methods resolve an instance from a handle and call the matching
 * method.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class LemmyMaterialAnimator : MonoBehaviour, IUnitySerializable
{
    public Material bodyMaterial;
    public Animator animator;

    public Color bodyColor = Color.black;
    public Color pickupColor = Color.yellow;
    public Color healthColor = Color.yellow;
    /// <summary>
    /// Last colour written to the material. Update compares against it, so SetColor runs only when
    /// the blended colour changes.
    /// </summary>
    private Color currentBodyColor;
    public Renderer[] bodyRenderers;

    public LemmyMaterialAnimator()
    {
    }

    protected internal LemmyMaterialAnimator(UIntPtr dummy) : base(dummy)
    {
    }

    private void Awake()
    {
        // Works on a copy, so tint changes stay on this object's renderers and do not alter the
        // material asset other objects may use. Awake must run before Update, which writes to this
        // copy.
        bodyMaterial = (Material) Instantiate(bodyMaterial);
        for(int i = 0; i < bodyRenderers.Length; i++)
        {
            // sharedMaterial keeps all listed renderers on the one copy. Reading .material instead
            // would give each renderer its own instance, which later SetColor calls would miss.
            bodyRenderers[i].sharedMaterial = bodyMaterial;
        }
        // Seeding the cache with bodyColor means the first Update writes nothing unless a
        // parameter has moved the colour.
        currentBodyColor = bodyColor;
        bodyMaterial.SetColor("_Color", bodyColor);
    }

    private void Update()
    {
        // While the animator's object is inactive, its parameters are not read and the material
        // keeps its last colour.
        if(!animator.gameObject.activeInHierarchy)
        {
            return;
        }

        Color newBodyColor = bodyColor;

        float healthAmount = animator.GetFloat("healthColor");
        // Color.Lerp clamps the factor to 0..1. Health is blended first and pickup on top, so a
        // full pickup value hides the health tint. With the default black body and yellow health
        // at 0.5 this gives (0.5, 0.46, 0.008, 1), then pickupCoin 1 yields pickupColor outright.
        newBodyColor = Color.Lerp(newBodyColor, healthColor, healthAmount);

        float coinAmount = animator.GetFloat("pickupCoin");
        newBodyColor = Color.Lerp(newBodyColor, pickupColor, coinAmount);

        if(currentBodyColor != newBodyColor)
        {
            currentBodyColor = newBodyColor;
            bodyMaterial.SetColor("_Color", newBodyColor);
        }
    }

    /// <summary>
    /// Writes fields in the exact order Unity_Deserialize reads them, with Align after each colour,
    /// so the two methods must change together.
    /// </summary>
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteUnityEngineObject(bodyMaterial);
        SerializedStateWriter.Instance.WriteUnityEngineObject(animator);
        bodyColor.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        pickupColor.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        healthColor.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        // A null array is written as count 0, so it reads back as an empty array rather than null.
        if (bodyRenderers != null)
        {
            SerializedStateWriter.Instance.WriteInt32(bodyRenderers.Length);
            for (int i = 0; i < bodyRenderers.Length; i++)
            {
                SerializedStateWriter.Instance.WriteUnityEngineObject(bodyRenderers[i]);
            }
        }
        else
        {
            SerializedStateWriter.Instance.WriteInt32(0);
        }
    }

    public override void Unity_Deserialize()
    {
        bodyMaterial = SerializedStateReader.Instance.ReadUnityEngineObject() as Material;
        animator = SerializedStateReader.Instance.ReadUnityEngineObject() as Animator;
        bodyColor.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        pickupColor.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        healthColor.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        // The array is sized from the count written first, then filled element by element in the
        // same order.
        bodyRenderers = new Renderer[SerializedStateReader.Instance.ReadInt32()];
        for (int i = 0; i < bodyRenderers.Length; i++)
        {
            bodyRenderers[i] = SerializedStateReader.Instance.ReadUnityEngineObject() as Renderer;
        }

    }

    public override void Unity_RemapPPtrs()
    {
        // The object cast compares the raw reference with null, skipping UnityEngine.Object's
        // overloaded equality, so only truly unset references are left alone.
        if ((object)bodyMaterial != null)
        {
            bodyMaterial = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(bodyMaterial) as Material;
        }
        if ((object)animator != null)
        {
            animator = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(animator) as Animator;
        }
        if (bodyRenderers != null)
        {
            for (int i = 0; i < bodyRenderers.Length; i++)
            {
                bodyRenderers[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(bodyRenderers[i]) as Renderer;
            }
        }
    }

    public static float GetBodyColorComponent(object instance, int index)
    {
        // ref hands the field itself to the helper. Color is a struct, so without ref the matching
        // setter would change only a copy.
        return GetColorComponent(ref ((LemmyMaterialAnimator)instance).bodyColor, index);
    }

    public static void SetBodyColorComponent(object instance, float value, int index)
    {
        SetColorComponent(ref ((LemmyMaterialAnimator)instance).bodyColor, value, index);
    }

    public static float GetPickupColorComponent(object instance, int index)
    {
        return GetColorComponent(ref ((LemmyMaterialAnimator)instance).pickupColor, index);
    }

    public static void SetPickupColorComponent(object instance, float value, int index)
    {
        SetColorComponent(ref ((LemmyMaterialAnimator)instance).pickupColor, value, index);
    }

    public static float GetHealthColorComponent(object instance, int index)
    {
        return GetColorComponent(ref ((LemmyMaterialAnimator)instance).healthColor, index);
    }

    public static void SetHealthColorComponent(object instance, float value, int index)
    {
        SetColorComponent(ref ((LemmyMaterialAnimator)instance).healthColor, value, index);
    }

    /// <summary>
    /// Index 0 to 3 selects r, g, b, a. Any other index throws ArgumentOutOfRangeException, and the
    /// setter below uses the same mapping.
    /// </summary>
    private static float GetColorComponent(ref Color color, int index)
    {
        switch (index)
        {
            case 0:
                return color.r;
            case 1:
                return color.g;
            case 2:
                return color.b;
            case 3:
                return color.a;
            default:
                throw new ArgumentOutOfRangeException("index");
        }
    }

    private static void SetColorComponent(ref Color color, float value, int index)
    {
        switch (index)
        {
            case 0:
                color.r = value;
                return;
            case 1:
                color.g = value;
                return;
            case 2:
                color.b = value;
                return;
            case 3:
                color.a = value;
                return;
            default:
                throw new ArgumentOutOfRangeException("index");
        }
    }

    /// <summary>
    /// Each Invoke wrapper turns the handle in instance into the object via GCHandledObjects, calls
    /// the named method without reading args, and returns -1.
    /// </summary>
    public static unsafe long InvokeAwake(long instance, long* args)
    {
        ((LemmyMaterialAnimator)GCHandledObjects.GCHandleToObject(instance)).Awake();
        return -1L;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((LemmyMaterialAnimator)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((LemmyMaterialAnimator)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((LemmyMaterialAnimator)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }

    public static unsafe long InvokeUpdate(long instance, long* args)
    {
        ((LemmyMaterialAnimator)GCHandledObjects.GCHandleToObject(instance)).Update();
        return -1L;
    }
}

/*
 * Pairs each of a set of PlayMaker action classes, plus a few types nested inside them, with a
 * small sealed descriptor derived from RuntimeTypeInfoBase. Each descriptor answers GetSystemType
 * with a compile-time typeof. Most also answer CreateInstance by running the action's
 * parameterless constructor directly and returning the result as object. The descriptors for
 * nested types override only GetSystemType and leave CreateInstance to the base class. No
 * descriptor declares fields of its own, so none carries state between calls. Wherever both
 * methods are overridden, the object CreateInstance builds has exactly the runtime type
 * GetSystemType reports.
 */
namespace UnityEngine.Internal.Types
{
    /// <summary>
    /// Sealed, so these two overrides are final for GetStringRight. Other code cannot subclass the
    /// descriptor and report a different type or factory under the same class.
    /// </summary>
    public sealed class GetStringRightActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        /// <summary>
        /// Builds a brand-new GetStringRight on every call through its parameterless constructor.
        /// Nothing is cached, so two calls give two distinct objects that share no action state.
        /// </summary>
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.GetStringRight();
        }

        /// <summary>
        /// typeof is resolved at compile time, so this never yields null. Renaming or removing
        /// GetStringRight breaks the build here rather than failing at run time.
        /// </summary>
        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetStringRight);
        }
    }

    public sealed class GetSubstringActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        /// <summary>
        /// The action comes back typed only as object. A caller that needs the concrete
        /// GetSubstring must cast to the type GetSystemType reports, which for this pair is the
        /// same class.
        /// </summary>
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.GetSubstring();
        }

        /// <summary>
        /// Keep this typeof and the new expression above naming the same class. If they diverge,
        /// CreateInstance().GetType() stops matching the Type this method reports, and a cast based
        /// on it will fail.
        /// </summary>
        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetSubstring);
        }
    }

    public sealed class GetSystemDateTimeActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructing the action runs its field initializers and constructor body, so any
            // defaults GetSystemDateTime sets up are already in place when the caller first sees
            // the object.
            return new HutongGames.PlayMaker.Actions.GetSystemDateTime();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetSystemDateTime);
        }
    }

    public sealed class GetTagActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a fresh GetTag each time. Configuring one instance leaves later instances
            // from this descriptor untouched, because no reference to a created object is kept
            // here.
            return new HutongGames.PlayMaker.Actions.GetTag();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetTag);
        }
    }

    public sealed class GetTagCountActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Same direct-construction pattern as the other descriptors. The new expression needs
            // an accessible parameterless constructor on GetTagCount, or this line does not
            // compile.
            return new HutongGames.PlayMaker.Actions.GetTagCount();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetTagCount);
        }
    }

    public sealed class GetTimeInfoActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates the outer GetTimeInfo action. The TimeInfoEnumType descriptor below reports
            // a type nested inside this class, and that descriptor does not create this action.
            return new HutongGames.PlayMaker.Actions.GetTimeInfo();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetTimeInfo);
        }
    }

    /// <summary>
    /// Overrides only GetSystemType, so calling CreateInstance on this descriptor runs
    /// RuntimeTypeInfoBase's own implementation, whatever that returns. Callers should not assume
    /// it yields a TimeInfo value.
    /// </summary>
    public sealed class TimeInfoEnumType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override System.Type GetSystemType()
        {
            // The dotted name selects the member type TimeInfo declared inside GetTimeInfo. That
            // is a different Type from GetTimeInfo itself, even though both live under the same
            // action.
            return typeof(HutongGames.PlayMaker.Actions.GetTimeInfo.TimeInfo);
        }
    }

    public sealed class GetTouchCountActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Each call allocates one GetTouchCount. Creating many descriptors' instances in a
            // loop allocates one object per call, with no pooling at this level.
            return new HutongGames.PlayMaker.Actions.GetTouchCount();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetTouchCount);
        }
    }

    public sealed class GetTouchInfoActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds GetTouchInfo through new rather than through a Type-based activator, so the
            // constructor called is the one fixed at compile time.
            return new HutongGames.PlayMaker.Actions.GetTouchInfo();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetTouchInfo);
        }
    }

    public sealed class GetTransformActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new GetTransform. The descriptor itself is stateless, so one shared
            // descriptor instance can serve any number of CreateInstance calls.
            return new HutongGames.PlayMaker.Actions.GetTransform();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetTransform);
        }
    }

    public sealed class GetTriggerInfoActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Produces a fresh GetTriggerInfo. Pairing it with the typeof below lets a caller
            // check or cast the result without inspecting the object first.
            return new HutongGames.PlayMaker.Actions.GetTriggerInfo();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetTriggerInfo);
        }
    }

    /// <summary>
    /// The wrapper name spells Xyz while the constructed class is GetVector3XYZ. The pairing is
    /// fixed by the new and typeof expressions, not by the wrapper's name, so a case-sensitive
    /// comparison of the two names does not match.
    /// </summary>
    public sealed class GetVector3XyzActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.GetVector3XYZ();
        }

        public override System.Type GetSystemType()
        {
            // Reports GetVector3XYZ exactly as constructed above. Changing only one of the two
            // expressions would break the match between the created object's type and this result.
            return typeof(HutongGames.PlayMaker.Actions.GetVector3XYZ);
        }
    }

    public sealed class GetVectorLengthActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs GetVectorLength with its defaults; nothing on this path sets any of its
            // fields.
            return new HutongGames.PlayMaker.Actions.GetVectorLength();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetVectorLength);
        }
    }

    public sealed class GetVelocityActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new GetVelocity on each call. The object is handed over entirely to the
            // caller, as this descriptor keeps no reference to it.
            return new HutongGames.PlayMaker.Actions.GetVelocity();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetVelocity);
        }
    }

    public sealed class GetVertexCountActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds GetVertexCount directly. The return type object means callers holding only
            // the base class can still create it without knowing the concrete class.
            return new HutongGames.PlayMaker.Actions.GetVertexCount();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetVertexCount);
        }
    }

    public sealed class GetVertexPositionActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates one GetVertexPosition. As with the other descriptors, the instance is
            // independent of any previously created one.
            return new HutongGames.PlayMaker.Actions.GetVertexPosition();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GetVertexPosition);
        }
    }

    public sealed class GotoPreviousStateActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs GotoPreviousState. The descriptor only creates the action; it neither
            // invokes it nor touches any state machine.
            return new HutongGames.PlayMaker.Actions.GotoPreviousState();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GotoPreviousState);
        }
    }

    /// <summary>
    /// The descriptor name doubles the word Action because the target class is GUIAction. The class
    /// actually used is the one named in the new and typeof expressions below.
    /// </summary>
    public sealed class GuiActionActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates the GUIAction type itself rather than any class derived from it. If
            // GUIAction cannot be constructed with new, this line will not compile.
            return new HutongGames.PlayMaker.Actions.GUIAction();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUIAction);
        }
    }

    public sealed class GuiBoxActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new GUIBox, constructed through its parameterless constructor with its
            // initial defaults.
            return new HutongGames.PlayMaker.Actions.GUIBox();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUIBox);
        }
    }

    public sealed class GuiButtonActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds a GUIButton. Each call yields a separate button action, so settings made on
            // one do not carry over to the next.
            return new HutongGames.PlayMaker.Actions.GUIButton();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUIButton);
        }
    }

    /// <summary>
    /// The descriptor name drops the trailing Action, while the class it creates and reports is
    /// GUIContentAction.
    /// </summary>
    public sealed class GuiContentActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.GUIContentAction();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUIContentAction);
        }
    }

    public sealed class GuiElementHitTestActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs GUIElementHitTest directly; the matching typeof below reports the same
            // class for callers that need to check or cast the result.
            return new HutongGames.PlayMaker.Actions.GUIElementHitTest();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUIElementHitTest);
        }
    }

    public sealed class GuiHorizontalSliderActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates GUIHorizontalSlider, which is a different class from
            // GUILayoutHorizontalSlider further down. The two descriptors are not interchangeable.
            return new HutongGames.PlayMaker.Actions.GUIHorizontalSlider();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUIHorizontalSlider);
        }
    }

    public sealed class GuiLabelActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new GUILabel. It is separate from the GUILayoutLabel descriptor later in
            // this file, which creates a different class.
            return new HutongGames.PlayMaker.Actions.GUILabel();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILabel);
        }
    }

    /// <summary>
    /// This descriptor's GetSystemType returns GUILayoutAction, which is a distinct class from
    /// GUIAction above despite the similar descriptor names.
    /// </summary>
    public sealed class GuiLayoutActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.GUILayoutAction();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutAction);
        }
    }

    public sealed class GuiLayoutBeginAreaActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds only the begin action. Creating a GUILayoutBeginArea here produces no
            // matching GUILayoutEndArea, so any pairing the two need must be set up by whoever
            // assembles the actions.
            return new HutongGames.PlayMaker.Actions.GUILayoutBeginArea();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutBeginArea);
        }
    }

    public sealed class GuiLayoutBeginAreaFollowObjectActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs GUILayoutBeginAreaFollowObject, a separate class from GUILayoutBeginArea,
            // with its own descriptor and reported Type.
            return new HutongGames.PlayMaker.Actions.GUILayoutBeginAreaFollowObject();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutBeginAreaFollowObject);
        }
    }

    public sealed class GuiLayoutBeginCenteredActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates one GUILayoutBeginCentered and nothing else. The corresponding end action
            // comes from its own descriptor further down.
            return new HutongGames.PlayMaker.Actions.GUILayoutBeginCentered();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutBeginCentered);
        }
    }

    public sealed class GuiLayoutBeginHorizontalActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new GUILayoutBeginHorizontal. Its counterpart, GUILayoutEndHorizontal, is
            // built only by the descriptor for that class.
            return new HutongGames.PlayMaker.Actions.GUILayoutBeginHorizontal();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutBeginHorizontal);
        }
    }

    public sealed class GuiLayoutBeginScrollViewActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds GUILayoutBeginScrollView alone. No scroll-view end action is created as a
            // side effect of this call.
            return new HutongGames.PlayMaker.Actions.GUILayoutBeginScrollView();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutBeginScrollView);
        }
    }

    public sealed class GuiLayoutBeginVerticalActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs GUILayoutBeginVertical with its defaults. Its end counterpart has its own
            // descriptor below.
            return new HutongGames.PlayMaker.Actions.GUILayoutBeginVertical();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutBeginVertical);
        }
    }

    public sealed class GuiLayoutBoxActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a fresh GUILayoutBox, unrelated to the GUIBox descriptor above.
            return new HutongGames.PlayMaker.Actions.GUILayoutBox();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutBox);
        }
    }

    public sealed class GuiLayoutButtonActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates a GUILayoutButton, a separate class from GUIButton, reported by the typeof
            // below.
            return new HutongGames.PlayMaker.Actions.GUILayoutButton();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutButton);
        }
    }

    public sealed class GuiLayoutConfirmPasswordFieldActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds GUILayoutConfirmPasswordField. It is a separate class from
            // GUILayoutPasswordField, so each has its own descriptor.
            return new HutongGames.PlayMaker.Actions.GUILayoutConfirmPasswordField();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutConfirmPasswordField);
        }
    }

    public sealed class GuiLayoutEmailFieldActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs GUILayoutEmailField directly through its parameterless constructor.
            return new HutongGames.PlayMaker.Actions.GUILayoutEmailField();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutEmailField);
        }
    }

    public sealed class GuiLayoutEndAreaActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates only the end action. Constructing it does not look up or require any
            // GUILayoutBeginArea instance.
            return new HutongGames.PlayMaker.Actions.GUILayoutEndArea();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutEndArea);
        }
    }

    public sealed class GuiLayoutEndCenteredActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new GUILayoutEndCentered, independent of any begin action created
            // elsewhere.
            return new HutongGames.PlayMaker.Actions.GUILayoutEndCentered();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutEndCentered);
        }
    }

    public sealed class GuiLayoutEndHorizontalActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds GUILayoutEndHorizontal; pairing with a begin action is outside this
            // descriptor.
            return new HutongGames.PlayMaker.Actions.GUILayoutEndHorizontal();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutEndHorizontal);
        }
    }

    public sealed class GuiLayoutEndScrollViewActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs GUILayoutEndScrollView without reference to any scroll-view begin action.
            return new HutongGames.PlayMaker.Actions.GUILayoutEndScrollView();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutEndScrollView);
        }
    }

    public sealed class GuiLayoutEndVerticalActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new GUILayoutEndVertical, the end counterpart reported by the typeof
            // below.
            return new HutongGames.PlayMaker.Actions.GUILayoutEndVertical();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutEndVertical);
        }
    }

    public sealed class GuiLayoutFlexibleSpaceActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates GUILayoutFlexibleSpace with its initial defaults.
            return new HutongGames.PlayMaker.Actions.GUILayoutFlexibleSpace();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutFlexibleSpace);
        }
    }

    public sealed class GuiLayoutFloatFieldActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds GUILayoutFloatField, which is a different class from GUILayoutFloatLabel
            // below.
            return new HutongGames.PlayMaker.Actions.GUILayoutFloatField();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutFloatField);
        }
    }

    public sealed class GuiLayoutFloatLabelActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a fresh GUILayoutFloatLabel.
            return new HutongGames.PlayMaker.Actions.GUILayoutFloatLabel();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutFloatLabel);
        }
    }

    public sealed class GuiLayoutHorizontalSliderActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs GUILayoutHorizontalSlider, unrelated to the GUIHorizontalSlider
            // descriptor above.
            return new HutongGames.PlayMaker.Actions.GUILayoutHorizontalSlider();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutHorizontalSlider);
        }
    }

    public sealed class GuiLayoutIntFieldActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates GUILayoutIntField, paired by the typeof below with the same class.
            return new HutongGames.PlayMaker.Actions.GUILayoutIntField();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutIntField);
        }
    }

    public sealed class GuiLayoutIntLabelActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new GUILayoutIntLabel.
            return new HutongGames.PlayMaker.Actions.GUILayoutIntLabel();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutIntLabel);
        }
    }

    public sealed class GuiLayoutLabelActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds GUILayoutLabel, which is distinct from both GUILabel and GUILayoutTextLabel.
            return new HutongGames.PlayMaker.Actions.GUILayoutLabel();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutLabel);
        }
    }

    public sealed class GuiLayoutPasswordFieldActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs GUILayoutPasswordField, separate from the confirm-password variant above.
            return new HutongGames.PlayMaker.Actions.GUILayoutPasswordField();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutPasswordField);
        }
    }

    public sealed class GuiLayoutRepeatButtonActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a fresh GUILayoutRepeatButton, a different class from GUILayoutButton.
            return new HutongGames.PlayMaker.Actions.GUILayoutRepeatButton();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutRepeatButton);
        }
    }

    public sealed class GuiLayoutSpaceActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates GUILayoutSpace; this is distinct from GUILayoutFlexibleSpace, which has its
            // own descriptor.
            return new HutongGames.PlayMaker.Actions.GUILayoutSpace();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutSpace);
        }
    }

    public sealed class GuiLayoutTextFieldActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds GUILayoutTextField with its defaults.
            return new HutongGames.PlayMaker.Actions.GUILayoutTextField();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutTextField);
        }
    }

    public sealed class GuiLayoutTextLabelActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new GUILayoutTextLabel.
            return new HutongGames.PlayMaker.Actions.GUILayoutTextLabel();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutTextLabel);
        }
    }

    public sealed class GuiLayoutToggleActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs GUILayoutToggle through its parameterless constructor.
            return new HutongGames.PlayMaker.Actions.GUILayoutToggle();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutToggle);
        }
    }

    public sealed class GuiLayoutToolbarActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates GUILayoutToolbar as one independent instance per call.
            return new HutongGames.PlayMaker.Actions.GUILayoutToolbar();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutToolbar);
        }
    }

    public sealed class GuiLayoutVerticalSliderActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns GUILayoutVerticalSlider, distinct from the GUIVerticalSlider descriptor that
            // follows.
            return new HutongGames.PlayMaker.Actions.GUILayoutVerticalSlider();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUILayoutVerticalSlider);
        }
    }

    public sealed class GuiTooltipActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds GUITooltip; no other object is created alongside it.
            return new HutongGames.PlayMaker.Actions.GUITooltip();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUITooltip);
        }
    }

    public sealed class GuiVerticalSliderActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs GUIVerticalSlider, the non-layout counterpart of the slider above.
            return new HutongGames.PlayMaker.Actions.GUIVerticalSlider();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.GUIVerticalSlider);
        }
    }

    public sealed class HasComponentActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new HasComponent. The descriptor does not inspect any component or game
            // object.
            return new HutongGames.PlayMaker.Actions.HasComponent();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.HasComponent);
        }
    }

    public sealed class IntAddActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates IntAdd with its defaults. Operands are not supplied here, so any values it
            // works with are set after construction.
            return new HutongGames.PlayMaker.Actions.IntAdd();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.IntAdd);
        }
    }

    public sealed class IntChangedActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds IntChanged as a fresh object, so change tracking in one instance cannot leak
            // into another created here.
            return new HutongGames.PlayMaker.Actions.IntChanged();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.IntChanged);
        }
    }

    public sealed class IntClampActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new IntClamp; clamp bounds, if any, are whatever its constructor sets.
            return new HutongGames.PlayMaker.Actions.IntClamp();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.IntClamp);
        }
    }

    public sealed class IntCompareActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs IntCompare directly; nothing is compared at creation time.
            return new HutongGames.PlayMaker.Actions.IntCompare();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.IntCompare);
        }
    }

    public sealed class IntOperatorActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates the IntOperator action. The next descriptor reports Operation, a type nested
            // inside this class, and does not create the action.
            return new HutongGames.PlayMaker.Actions.IntOperator();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.IntOperator);
        }
    }

    /// <summary>
    /// Like the other nested-type descriptors, this one overrides only GetSystemType, so
    /// CreateInstance falls through to RuntimeTypeInfoBase.
    /// </summary>
    public sealed class IntOperatorOperationEnumType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override System.Type GetSystemType()
        {
            // Selects the member type Operation declared inside IntOperator. That is a different
            // Type from IntOperator and from any same-named type nested in another class.
            return typeof(HutongGames.PlayMaker.Actions.IntOperator.Operation);
        }
    }

    public sealed class IntSwitchActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new IntSwitch.
            return new HutongGames.PlayMaker.Actions.IntSwitch();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.IntSwitch);
        }
    }

    public sealed class InverseTransformDirectionActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds InverseTransformDirection with no target set by this descriptor.
            return new HutongGames.PlayMaker.Actions.InverseTransformDirection();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.InverseTransformDirection);
        }
    }

    public sealed class InverseTransformPointActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs InverseTransformPoint, a separate class from InverseTransformDirection.
            return new HutongGames.PlayMaker.Actions.InverseTransformPoint();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.InverseTransformPoint);
        }
    }

    public sealed class InvokeMethodActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates InvokeMethod through new. Building the action does not itself invoke
            // anything.
            return new HutongGames.PlayMaker.Actions.InvokeMethod();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.InvokeMethod);
        }
    }

    public sealed class IsKinematicActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a fresh IsKinematic.
            return new HutongGames.PlayMaker.Actions.IsKinematic();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.IsKinematic);
        }
    }

    public sealed class IsSleepingActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds IsSleeping; no physics state is read during construction here.
            return new HutongGames.PlayMaker.Actions.IsSleeping();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.IsSleeping);
        }
    }

    public sealed class KillDelayedEventsActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs KillDelayedEvents. Creating it cancels nothing; it only produces the
            // action object.
            return new HutongGames.PlayMaker.Actions.KillDelayedEvents();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.KillDelayedEvents);
        }
    }

    public sealed class LoadLevelActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new LoadLevel. Construction loads no scene; only the action instance is
            // made.
            return new HutongGames.PlayMaker.Actions.LoadLevel();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.LoadLevel);
        }
    }

    public sealed class LoadLevelNumActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates LoadLevelNum, which is a different class from LoadLevel, with its own
            // descriptor.
            return new HutongGames.PlayMaker.Actions.LoadLevelNum();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.LoadLevelNum);
        }
    }

    public sealed class LookAtActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds LookAt with its default settings.
            return new HutongGames.PlayMaker.Actions.LookAt();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.LookAt);
        }
    }

    public sealed class MouseLookActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates the MouseLook action itself. Its nested RotationAxes type is reported by the
            // next descriptor.
            return new HutongGames.PlayMaker.Actions.MouseLook();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.MouseLook);
        }
    }

    /// <summary>
    /// Reports RotationAxes nested in MouseLook. MouseLook2 declares its own RotationAxes, and the
    /// two are distinct Types, so a lookup keyed only on the simple name RotationAxes would
    /// conflate them.
    /// </summary>
    public sealed class MouseLookRotationAxesEnumType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.MouseLook.RotationAxes);
        }
    }

    /// <summary>
    /// Describes MouseLook2, a separate class from MouseLook with its own descriptor and nested
    /// type.
    /// </summary>
    public sealed class MouseLook2ActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            return new HutongGames.PlayMaker.Actions.MouseLook2();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.MouseLook2);
        }
    }

    /// <summary>
    /// Overrides only GetSystemType, so CreateInstance here comes from the base class. Keep this
    /// typeof pointing into MouseLook2, not MouseLook.
    /// </summary>
    public sealed class MouseLook2RotationAxesEnumType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.MouseLook2.RotationAxes);
        }
    }

    public sealed class MousePickActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new MousePick.
            return new HutongGames.PlayMaker.Actions.MousePick();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.MousePick);
        }
    }

    public sealed class MousePickEventActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds MousePickEvent, which is a different class from MousePick above.
            return new HutongGames.PlayMaker.Actions.MousePickEvent();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.MousePickEvent);
        }
    }

    public sealed class MoveObjectActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs MoveObject; no object is moved at creation time.
            return new HutongGames.PlayMaker.Actions.MoveObject();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.MoveObject);
        }
    }

    public sealed class MoveTowardsActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a fresh MoveTowards with its defaults.
            return new HutongGames.PlayMaker.Actions.MoveTowards();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.MoveTowards);
        }
    }

    public sealed class NextFrameEventActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates NextFrameEvent; nothing is scheduled by this construction alone.
            return new HutongGames.PlayMaker.Actions.NextFrameEvent();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.NextFrameEvent);
        }
    }

    public sealed class ObjectCompareActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds ObjectCompare.
            return new HutongGames.PlayMaker.Actions.ObjectCompare();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.ObjectCompare);
        }
    }

    public sealed class PerSecondActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new PerSecond.
            return new HutongGames.PlayMaker.Actions.PerSecond();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.PerSecond);
        }
    }

    public sealed class PlayAnimationActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs PlayAnimation. No animation plays as a result of this call.
            return new HutongGames.PlayMaker.Actions.PlayAnimation();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.PlayAnimation);
        }
    }

    public sealed class PlayerPrefsDeleteAllActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates the PlayerPrefsDeleteAll action object only. Running its constructor here
            // deletes nothing.
            return new HutongGames.PlayMaker.Actions.PlayerPrefsDeleteAll();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.PlayerPrefsDeleteAll);
        }
    }

    public sealed class PlayerPrefsDeleteKeyActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Builds PlayerPrefsDeleteKey; the key to delete is not set by this descriptor.
            return new HutongGames.PlayMaker.Actions.PlayerPrefsDeleteKey();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.PlayerPrefsDeleteKey);
        }
    }

    public sealed class PlayerPrefsGetFloatActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Returns a new PlayerPrefsGetFloat. Each PlayerPrefs getter has its own descriptor
            // because each is a separate class.
            return new HutongGames.PlayMaker.Actions.PlayerPrefsGetFloat();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.PlayerPrefsGetFloat);
        }
    }

    public sealed class PlayerPrefsGetIntActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Constructs PlayerPrefsGetInt with its defaults.
            return new HutongGames.PlayMaker.Actions.PlayerPrefsGetInt();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.PlayerPrefsGetInt);
        }
    }

    public sealed class PlayerPrefsGetStringActionType : UnityEngine.Internal.RuntimeTypeInfoBase
    {
        public override object CreateInstance()
        {
            // Creates PlayerPrefsGetString. As with every two-method descriptor in this file, its
            // runtime type equals the typeof reported just below.
            return new HutongGames.PlayMaker.Actions.PlayerPrefsGetString();
        }

        public override System.Type GetSystemType()
        {
            return typeof(HutongGames.PlayMaker.Actions.PlayerPrefsGetString);
        }
    }
}

/*
 * Exercises the static message bus as the game's code uses it: register a handler, send, then
 * check what arrived. Handlers are plain delegates keyed by message type, or bound to an owner
 * GameObject whose destruction drops them. A message sent while another is being delivered waits
 * until that delivery's handlers finish. Sends from a GameObject go only to the entity its parent
 * chain carries. Every test unregisters or destroys what it added before asserting, so the shared
 * bus is left as it was found.
 */
using System.Collections.Generic;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using Xunit;

// The game's message bus (ElvaRen.Framework.MessageSystem). The bus and the engine are static, so
// these tests run in the engine's collection and each removes what it registers.
[Collection("Engine")]
public class MessageBusTests
{
    [Fact]
    public void RegisteredHandlerReceivesSentMessageWithItsFields()
    {
        var received = new List<int>();
        System.Action<LevelMessages.ReachedPitstopNumber> handler = m => received.Add(m.Number);
        MessageSystem.Register(handler);

        MessageSystem.Send(new LevelMessages.ReachedPitstopNumber(3));
        // Unregistering before the assertion means a failing check still leaves no handler behind
        // for later tests.
        MessageSystem.UnRegister(handler);

        Assert.Equal(new[] { 3 }, received);
    }

    [Fact]
    public void MessageSentFromAHandlerIsDeliveredAfterTheCurrentOne()
    {
        var log = new List<string>();
        System.Action<LevelMessages.ReachedPitstopNumber> first = m =>
        {
            log.Add("pitstop " + m.Number);
            // This nested send is not delivered on the spot: the expected log puts "pitstop
            // handler done" ahead of "health 0.5".
            MessageSystem.Send(new LemmyMessages.LemmyHealthChange(0.5f));
            log.Add("pitstop handler done");
        };
        System.Action<LemmyMessages.LemmyHealthChange> second = m => log.Add("health " + m.Health);
        MessageSystem.Register(first);
        MessageSystem.Register(second);

        MessageSystem.Send(new LevelMessages.ReachedPitstopNumber(2));
        MessageSystem.UnRegister(first);
        MessageSystem.UnRegister(second);

        Assert.Equal(new[] { "pitstop 2", "pitstop handler done", "health 0.5" }, log);
    }

    [Fact]
    public void EntitySendReachesTheParentsEntityOnly()
    {
        var parent = new GameObject("entity");
        var child = new GameObject("child");
        // The child carries no MessageEntity of its own; its send must find the one on its parent.
        child.transform.parent = parent.transform;
        parent.AddComponent<MessageEntity>();
        var other = new GameObject("other entity");
        other.AddComponent<MessageEntity>();
        var loose = new GameObject("no entity");
        var log = new List<string>();
        // Sent during a delivery, a message to an object in no entity reaches no one, as it does when sent at once.
        parent.Register<InitializeMessage>(m => { log.Add("parent"); loose.Send(new InitializeMessage()); });
        other.Register<InitializeMessage>(m => log.Add("other"));

        // Only "parent" is expected, so neither the other entity nor the loose object's nested
        // send reaches any handler.
        child.Send(new InitializeMessage());
        Object.DestroyImmediate(parent);
        Object.DestroyImmediate(other);
        Object.DestroyImmediate(loose);

        Assert.Equal(new[] { "parent" }, log);
    }

    // A handler that throws leaves the bus delivering: the next message still reaches its handler at once.
    [Fact]
    public void AHandlerThatThrowsDoesNotStopTheBus()
    {
        System.Action<LevelMessages.ReachedPitstopNumber> throwing = m => throw new System.InvalidOperationException("handler");
        MessageSystem.Register(throwing);
        // The handler's exception comes out of Send itself, to the caller.
        Assert.Throws<System.InvalidOperationException>(() => MessageSystem.Send(new LevelMessages.ReachedPitstopNumber(1)));
        MessageSystem.UnRegister(throwing);
        var received = new List<int>();
        System.Action<LevelMessages.ReachedPitstopNumber> handler = m => received.Add(m.Number);
        MessageSystem.Register(handler);

        // The list is read right after Send, so a bus left queueing after the throw would fail
        // here.
        MessageSystem.Send(new LevelMessages.ReachedPitstopNumber(2));
        MessageSystem.UnRegister(handler);

        Assert.Equal(new[] { 2 }, received);
    }

    [Fact]
    public void HandlerOfUnregisteredOrDestroyedOwnerIsNotCalled()
    {
        var owner = new GameObject("owner");
        int destroyedCalls = 0, unregisteredCalls = 0;
        // Bound to owner rather than unregistered: destroying the owner is the only thing removing
        // it.
        MessageSystem.Register<LevelMessages.ReachedPitstopNumber>(m => destroyedCalls++, owner);
        System.Action<LevelMessages.ReachedPitstopNumber> unregistered = m => unregisteredCalls++;
        MessageSystem.Register(unregistered);
        MessageSystem.UnRegister(unregistered);

        Object.DestroyImmediate(owner);
        // One send checks both the destroyed-owner case and the unregistered case.
        MessageSystem.Send(new LevelMessages.ReachedPitstopNumber(1));

        Assert.Equal(0, destroyedCalls);
        Assert.Equal(0, unregisteredCalls);
    }
}

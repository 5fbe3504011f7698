using System;
using Assets.Code.Framework.Social;

/// <summary>
/// A social network the game can sign in to. IdentityHandler asks each provider once for the
/// person connected at start; the provider answers through the callback, with null when nobody is
/// connected.
/// </summary>
public interface ISocialProvider
{
	void ConnectedPerson(Action<Person> isConnectedCallback);
}

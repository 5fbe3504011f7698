/*
 * Shows at most one info or request dialog each time the player enters the pitstop, picked in a
 * fixed order: a changed new-in-game text first, then rate, Facebook and Xbox requests once their
 * eye thresholds are passed. The save game keeps a hash of the last shown text and one flag per
 * request, so each dialog appears once. On a first-time login the current text's hash is stored,
 * so a new player does not see text that was already current.
 */
using Lift.Infrastructure;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using static ElvaRen.Messages.Tentacles2Touch.IdentityMessages;

namespace ElvaRen.Tentacles2Touch
{
	public class InfoMessageHandler : MonoSingleton<InfoMessageHandler>
	{
		protected internal InfoMessageHandler(System.UIntPtr dummy) : base(dummy) { }
		protected override void Awake()
		{
			base.Awake();
			// Handlers are registered with gameObject as owner, and the object is moved into the
			// permanent framework folder.
			MessageSystem.Register<EnterPitStop>( EnterPitstop, gameObject );
			MessageSystem.Register<IdentityInitDone>( LoginDone, gameObject );
			OrganizeSceneHierachy.MoveToPermanentFrameworkFolder( gameObject );
		}

		void LoginDone( IdentityInitDone message )
		{
			// Seeding the hash here makes EnterPitstop's first comparison match, so the text only
			// shows after it later changes.
			if ( message.FirstTimeLogin )
			{
				SessionHandler.Instance.SaveGame.LastNewInGameTextHash = Hashing.GetHash( GlobalLocalizationsManager.Instance.Info.NewInGame.Text );
			}
		}

		void EnterPitstop( EnterPitStop message )
		{
			GlobalLocalizationsManager gul = GlobalLocalizationsManager.Instance;
			SaveGame saveGame = SessionHandler.Instance.SaveGame;

			var newInGameMessage = gul.Info.NewInGame;
			
			// The else-if chain stops at the first match, so a request that is due waits for a
			// later pitstop entry whenever an earlier branch fires.
			if ( Hashing.GetHash( newInGameMessage.Text ) != saveGame.LastNewInGameTextHash )
			{
				saveGame.LastNewInGameTextHash = Hashing.GetHash( newInGameMessage.Text );
				MessageSystem.Send( new ShowInfoDialouge( gul.BasicInfo, newInGameMessage, gul.BasicOK, null ) );
			}
			else if ( !saveGame.HasGottenRateRequest && SessionHandler.GameSession.RippedEyes > TweakableData.Instance.EyesBeforeRateRequest )
			{
				// The flag is set before sending, so the request never repeats. The comparison is
				// strict: with a threshold of 10, the 11th eye triggers it.
				saveGame.HasGottenRateRequest = true;
				MessageSystem.Send( new ShowChoiceDialouge( gul.Info.RateGameMessage, gul.Info.RateButton, gul.BasicClose, RateGame, null ) );
			}
			else if ( !saveGame.HasGottenFacebookRequest && SessionHandler.GameSession.RippedEyes > TweakableData.Instance.EyesBeforeFacebookRequest )
			{
				saveGame.HasGottenFacebookRequest = true;		
				MessageSystem.Send( new ShowChoiceDialouge( gul.Info.LikeOnFacebook, gul.Info.LikeButton, gul.BasicClose, LikeGame, null ) );
			}
			else if ( !saveGame.HasGottenXBOXRequest && SessionHandler.GameSession.RippedEyes > TweakableData.Instance.EyesBeforeXboxrequest && !IdentityHandler.Instance.IsConnectedTo(SocialAccount.XBoxLive ))
			{
				// Skipped while already connected to Xbox Live; the flag stays unset then, so it
				// can still show on a later entry if that connection is gone.
				saveGame.HasGottenXBOXRequest = true;		
				MessageSystem.Send( new ShowChoiceDialouge( gul.Info.UseXbox, gul.Info.UseXboxButton, gul.BasicClose, ConnectXbox, null ) );
			}
		}
		
		/// <summary>
		/// Callbacks handed to the choice dialogs; each only forwards a message to another handler.
		/// </summary>
		void ConnectXbox()
		{
			MessageSystem.Send( new Connect( SocialAccount.XBoxLive ) );
		}

		void LikeGame()
		{
			MessageSystem.Send( new OpenWebsite( "http://www.facebook.com/examplestudio" ) );
		}

		void RateGame()
		{
			MessageSystem.Send( new RateGame() );
		}

	}
}

/*
 * Builds one reportable event. The constructor turns a CustomEventType into a fixed display name.
 * The write-only properties then add named parameters to a dictionary that starts empty. Callers
 * create the event, set whichever properties apply, and read the result through GetEventName and
 * GetDictionary. Each property stores its key with Dictionary.Add, so a given property can be set
 * only once per instance; a second assignment throws ArgumentException.
 */
using UnityEngine;
using System.Collections.Generic;

namespace KochavaAnalytics
{
    public class CustomEvent
    {
        /// <summary>
        /// Parameter bag handed out as is by GetDictionary; each value is either a boxed int or a
        /// string, depending on which property wrote it.
        /// </summary>
        Dictionary<string, object> dictionary;
        /// <summary>
        /// Chosen once in the constructor; every switch branch, default included, assigns it, so it
        /// is never null after construction.
        /// </summary>
        string eventName;

        /// <summary>
        /// Maps each event type to a spaced, human-readable name. These strings are what
        /// GetEventName returns, so editing one changes the name consumers receive while the enum
        /// member stays the same.
        /// </summary>
        public CustomEvent(CustomEventType customEventType)
        {
            switch (customEventType)
            {

                case CustomEventType.FirstOpen:
                    eventName = "First Open";
                    break;
                case CustomEventType.ThreeModesPlayedInFirstSession:
                    eventName = "Three Modes Played In First Session";
                    break;
                case CustomEventType.ThreeVideoAdWatchedInFirstSession:
                    eventName = "Three Video Ad Watched In First Session";
                    break;
                // Time thresholds are separate event types, not one event with a number, so a new
                // threshold needs both an enum member and a case here; the Minutes property is a
                // separate parameter and does not affect these names.
                case CustomEventType.PlayedMoreThan_1_MinuteInFirstSession:
                    eventName = "Played More Than 1 Minute In First Session";
                    break;
                case CustomEventType.PlayedMoreThan_5_MinuteInFirstSession:
                    eventName = "Played More Than 5 Minute In First Session";
                    break;
                case CustomEventType.PlayedMoreThan_10_MinuteInFirstSession:
                    eventName = "Played More Than 10 Minute In First Session";
                    break;
                case CustomEventType.RemoveAdPurchased:
                    eventName = "Remove Ad Purchased";
                    break;
                case CustomEventType.UsedLanguageSettings:
                    eventName = "Used Language Settings";
                    break;
                case CustomEventType.UsedTrackTwo:
                    eventName = "Used Track Two";
                    break;
                case CustomEventType.UsedTrackThree:
                    eventName = "Used Track Three";
                    break;
                case CustomEventType.UsedTrackFour:
                    eventName = "Used Track Four";
                    break;
                case CustomEventType.UsedDailyFreeSpin:
                    eventName = "Used Daily Free Spin";
                    break;
                case CustomEventType.FreeGiftFromHomeOffered:
                    eventName = "Free Gift From Home Offered";
                    break;
                case CustomEventType.FreeGiftFromHomeRedeemed:
                    eventName = "Free Gift From Home Redeemed";
                    break;
                case CustomEventType.VideoView:
                    eventName = "Video View";
                    break;
                case CustomEventType.VideoViewedToSkipLevel:
                    eventName = "Video Viewed To Skip Level";
                    break;
                case CustomEventType.CharacterPurchasedWithVideo:
                	eventName = "Character Purchased With Video";
                	break;
                case CustomEventType.UsedLike:
                    eventName = "Used Like";
                    break;
                case CustomEventType.UsedRate:
                    eventName = "Used Rate";
                    break;

                // Offered Rate and Used Rate are separate names, so the RateType parameter can be
                // attached to either stage.
                case CustomEventType.OfferedRate:
                    eventName = "Offered Rate";
                    break;
                
                case CustomEventType.UsedLeaderboard:
                    eventName = "Used Leaderboard";
                    break;
                case CustomEventType.UsedAchievement:
                    eventName = "Used Achievement";
                    break;
                case CustomEventType.RedeemedCharacter:
                    eventName = "Redeemed Character";
                    break;               
                case CustomEventType.PlayedInfiniteGamePlay:
                    eventName = "Played Infinite Game Play";
                    break;
                case CustomEventType.PlayedLevelGamePlay:
                    eventName = "Played Level Game Play";
                    break;
                case CustomEventType.ViewedHelp:
                    eventName = "Viewed Help";
                    break;
                // The GameMode thresholds are 1, 5, 10, 15, 30 and 60 minutes, the same steps the
                // Played Level thresholds use below.
                case CustomEventType.PlayedGameModeMoreThan_1_Minute:
                    eventName = "Played GameMode More Than 1 Minute";
                    break;
                case CustomEventType.PlayedGameModeMoreThan_5_Minute:
                    eventName = "Played GameMode More Than 5 Minute";
                    break;
                case CustomEventType.PlayedGameModeMoreThan_10_Minute:
                    eventName = "Played GameMode More Than 10 Minute";
                    break;          
                case CustomEventType.PlayedGameModeMoreThan_15_Minute:
                    eventName = "Played GameMode More Than 15 Minute";
                    break;          
                case CustomEventType.PlayedGameModeMoreThan_30_Minute:
                    eventName = "Played GameMode More Than 30 Minute";
                    break;          
                case CustomEventType.PlayedGameModeMoreThan_60_Minute:
                    eventName = "Played GameMode More Than 60 Minute";
                    break;          
                // These "Less Than" limits of 10, 30 and 45 seconds are the only second-based
                // thresholds in this switch.
                case CustomEventType.PlayedLevelLessThan_10_Seconds:
                    eventName = "Played Level Less Than 10 Seconds";
                    break;
                case CustomEventType.PlayedLevelLessThan_30_Seconds:
                    eventName = "Played Level Less Than 30 Seconds";
                    break;
                case CustomEventType.PlayedLevelLessThan_45_Seconds:
                    eventName = "Played Level Less Than 45 Seconds";
                    break;
                case CustomEventType.PlayedLevelMoreThan_1_Minute:
                    eventName = "Played Level More Than 1 Minute";
                    break;
                case CustomEventType.PlayedLevelMoreThan_5_Minute:
                    eventName = "Played Level More Than 5 Minute";
                    break;
                case CustomEventType.PlayedLevelMoreThan_10_Minute:
                    eventName = "Played Level More Than 10 Minute";
                    break;          
                case CustomEventType.PlayedLevelMoreThan_15_Minute:
                    eventName = "Played Level More Than 15 Minute";
                    break;          
                case CustomEventType.PlayedLevelMoreThan_30_Minute:
                    eventName = "Played Level More Than 30 Minute";
                    break;          
                case CustomEventType.PlayedLevelMoreThan_60_Minute:
                    eventName = "Played Level More Than 60 Minute";
                    break;          
                // Offered, accepted and redeemed are three distinct names, so each revival stage
                // is counted on its own; the RevivalType property can add the revival kind as a
                // parameter.
                case CustomEventType.RevivalVideoOffered:
                	eventName = "Revival Video Offered";
					break;
				case CustomEventType.RevivalVideoAccepted:
					eventName = "Revival Video Accepted";
					break;
				case CustomEventType.RevivalVideoRedeemed:
					eventName = "Revival Video Redeemed";
					break;
				case CustomEventType.InterstitialAdDisplayed:
                    eventName = "Interstitial Ad Displayed";
					break;
                case CustomEventType.CompletedLevel:
                    eventName = "Completed Level";
					break;
				case CustomEventType.FailedToCompleteLevel:
                    eventName = "Failed To Complete Level";
					break;
				case CustomEventType.ModeSwitchedAfterLevel:
                    eventName = "Mode Switched After Level";
					break;
				case CustomEventType.LevelReplayedAfterCompletion:
                    eventName = "Level Replayed After Completion";
					break;
				case CustomEventType.ModeSwitched:
                    eventName = "Mode Switched";
					break;       
                // Total play time has finer steps than the other groups: every minute from 1 to 5,
                // then 10, 15, 20, 30 and 60.
                case CustomEventType.TotalGamePlayTimeMoreThan_1_Minute:
                    eventName = "Total Game Play Time More Than 1 Minute";
                    break;
                case CustomEventType.TotalGamePlayTimeMoreThan_2_Minute:
                    eventName = "Total Game Play Time More Than 2 Minute";
                    break;
                case CustomEventType.TotalGamePlayTimeMoreThan_3_Minute:
                    eventName = "Total Game Play Time More Than 3 Minute";
                    break;
                case CustomEventType.TotalGamePlayTimeMoreThan_4_Minute:
                    eventName = "Total Game Play Time More Than 4 Minute";
                    break;
                case CustomEventType.TotalGamePlayTimeMoreThan_5_Minute:
                    eventName = "Total Game Play Time More Than 5 Minute";
                    break;
                case CustomEventType.TotalGamePlayTimeMoreThan_10_Minute:
                    eventName = "Total Game Play Time More Than 10 Minute";
                    break;          
                case CustomEventType.TotalGamePlayTimeMoreThan_15_Minute:
                    eventName = "Total Game Play Time More Than 15 Minute";
                    break;          
                case CustomEventType.TotalGamePlayTimeMoreThan_20_Minute:
                    eventName = "Total Game Play Time More Than 20 Minute";
                    break;          
                case CustomEventType.TotalGamePlayTimeMoreThan_30_Minute:
                    eventName = "Total Game Play Time More Than 30 Minute";
                    break;          
                case CustomEventType.TotalGamePlayTimeMoreThan_60_Minute:
                    eventName = "Total Game Play Time More Than 60 Minute";
                    break;
                case CustomEventType.TimeForAd:
                    eventName = "Time For Ad";
                    break;
				// The ad cases come per ad network in three stages (requesting, not available,
				// showing), and each network has its own name at each stage.
				case CustomEventType.RequestingAdFromAppLovin:
                    eventName = "Requesting Ad From AppLovin Ad";
					break;
				case CustomEventType.RequestingAdFromUnityAds:
                    eventName = "Requesting Ad From Unity Ad";
					break;
				case CustomEventType.RequestingAdFromAdMob:
                    eventName = "Requesting Ad From AdMob Ad";
					break;
                case CustomEventType.AppLovinAdNotAvailable:
                    eventName = "AppLovin Ad Not Available";
                    break;
                case CustomEventType.UnityAdNotAvailable:
                    eventName = "Unity Ad Not Available";
                    break;
                case CustomEventType.AdMobAdNotAvailable:
                    eventName = "AdMob Ad Not Available";
                    break;
                case CustomEventType.ShowingAdFromAppLovin:
                    eventName = "Showing Ad From AppLovin Ad";
                    break;
                case CustomEventType.ShowingAdFromUnityAds:
                    eventName = "Showing Ad From UnityAd";
                    break;         
                case CustomEventType.ShowingAdFromAdMob:
                    eventName = "Showing Ad From AdMob";
                    break;       
                case CustomEventType.IncentiveVideoClick:
                    eventName = "Incentive Video Click";
                    break;
                // An enum member without a case still gets a name, because ToString yields its
                // identifier: a member NewThing would become "Undefined For: NewThing". An integer
                // cast that matches no member yields the number instead.
                default:
                    eventName = "Undefined For: " + customEventType.ToString();
					break;
            }

			// Created after the name is chosen, so every instance carries an empty, non-null
			// dictionary before any property is set.
			dictionary = new Dictionary<string, object > ();

        }
        /// <summary>
        /// Returns the name fixed in the constructor; setting properties never changes it.
        /// </summary>
        public string GetEventName() { return eventName; }

        /// <summary>
        /// Returns the live dictionary, not a copy, so changes the caller makes affect this event,
        /// and later property sets appear in a dictionary already handed out.
        /// </summary>
        public Dictionary<string, object> GetDictionary() { return dictionary; }

        /// <summary>
        /// Write-only, like every parameter property here: with no getter, a value can only be read
        /// back through GetDictionary under the key passed to Add.
        /// </summary>
        public string Character {

            set{ 
				
				dictionary.Add ("Character", value);
			}
        }
        /// <summary>
        /// Stores the enum's member name as text, not its numeric value, so "Mode" holds a string;
        /// LevelType, Scene, RateType and RevivalType work the same way.
        /// </summary>
        public GameMode Mode
        {

            set
            {
				dictionary.Add ("Mode", value.ToString());

            }
        }

        /// <summary>
        /// Kept as a boxed int, not text, so a consumer reading "Level Number" must cast to int;
        /// Minutes and Try are stored the same way.
        /// </summary>
        public int LevelNumber
        {
            set
            {
				dictionary.Add ("Level Number", value);

            }
        }

        public LevelType LevelType 
        {
            set
            {
				dictionary.Add ("Level Type", value.ToString());

            }
        }

        /// <summary>
        /// No range check: zero or negative minutes are stored as given.
        /// </summary>
        public int Minutes
        {
            set
            {
				dictionary.Add ("Minutes", value);

            }
        }

        public int Try
        {
            set
            {
				dictionary.Add ("Try", value);

            }
        }

		/// <summary>
		/// Because the member name is recorded rather than the number, renaming a Scenes member
		/// changes the text stored under "Scene".
		/// </summary>
		public Scenes Scene
		{
			set
			{
				dictionary.Add ("Scene", value.ToString());

			}
		}


		public RateType RateType
		{
			set
			{
				dictionary.Add ("Rate Type", value.ToString());

			}
		}


		/// <summary>
		/// "Revival Type" contains a space, like "Level Type" and "Rate Type"; consumers must look
		/// values up by these exact keys.
		/// </summary>
		public RevivalType RevivalType
		{
			set
			{
				dictionary.Add ("Revival Type", value.ToString());

			}
		}


    }//CustomEvent

}

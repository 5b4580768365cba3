/*
 * Defines the tunnel map type. A new tunnel starts unlocked only at level 1. CompleteMap marks the
 * map complete, records a completion and duration metrics, and grants particles and two mullet
 * rewards. It then applies a per-level progression step, such as unlocking further tunnel levels,
 * a building, a foreman, the bazaar, an artifact, a book or a garden upgrade, and finally redraws
 * the tunnel nodes on the map screen.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Unity.Services.Authentication;
using Unity.Services.CloudSave;
using Unity.Services.CloudSave.Models;
using UnityEngine;

[System.Serializable]
public class Tunnel: Map
{
	public Tunnel()
	{
	}
	//****CONSTRUCTORS****
	public Tunnel(int mapLevel)
	{
		this.mapLevel = mapLevel;
		this.mapType = MapType.tunnel;
		this.mapComplete = false;
		if (mapLevel == 1)
		{
			this.unlocked = true;
		}
		else
		{
			this.unlocked = false;
		}
		// Starts with an empty metrics list; Metrics.GetMetric adds each entry the first time it
		// is used.
		this.metrics = new Metrics{metrics=new List<Metric>()};
	}

	public void CompleteMap(GameManager GM)
	{
		this.mapComplete = true;
		// Both rewards are calculated after mapComplete is set to true and before any resource is
		// granted.
		double mulletReward2 = CalculateDragonMulletCompletionReward(false);
		double mulletReward = CalculatePlatMulletCompletionReward(false);

		this.metrics.UpdateMetric(MetricType.completions, 1);
		UpdateDurationMetrics();

		GM.player.GainResource(ResourceType.particles, 2, GM, false, false);
		GM.player.GainResource(ResourceType.mullets5, mulletReward, GM, false, false);
		GM.player.GainResource(ResourceType.mullets6, mulletReward2, GM, false, false);

		Artifact artifactReward;
		ArtifactData artifactData;

		// Levels unlock tunnels out of order (12 opens 16 to 18, 13 opens 14 and 15). Levels 14 to
		// 17, and 20 or higher, get only the common rewards above.
		switch (this.mapLevel)
		{
			// Level 1 opens level 2. Building 1 and its plot box are granted only while that
			// building's level is below 0, so repeat clears skip them.
			case 1:
				GM.player.maps.GetMap(MapType.tunnel, 2).Unlock();
				//unlock foreman
				if (GM.player.fortress.GetBuilding(1).level < 0)
				{
                	GM.fortressMgr.GetBuildingSlot(1).UnlockBuilding();
                    GM.GeneratePlotBox(10,false,false,true);
				}
				break;
			// The unlocked flag of plot 45 guards the foreman unlock and its plot box, so they
			// happen only once.
			case 2:
				GM.player.maps.GetMap(MapType.tunnel, 3).Unlock();
				//unlock Torchmaster
				if (!GM.player.GetPlotProgress(45).unlocked)
				{
					GM.player.fortress.GetForeman(1).UnlockForeman();
                    GM.GeneratePlotBox(45,false,false,true);
                	
				}
				break;
			case 3: //level 4 maps, unlocks bazaar
				// This branch has no guard like levels 1 and 2, so the bazaar unlock, plot box and
				// marketplace setup run on every clear of level 3.
				GM.player.maps.GetMap(MapType.tunnel, 4).Unlock();
				GM.player.maps.GetMap(MapType.tunnel, 5).Unlock();
				GM.player.bazaar.UnlockBazaar(GM);
				GM.GeneratePlotBox(55,false,false,true);
				GM.marketplaceMgr.SetupOnStartup();
				break;
			case 4:
				GM.player.maps.GetMap(MapType.tunnel, 6).Unlock();
				GM.player.maps.GetMap(MapType.tunnel, 8).Unlock();
				// When UnlockNextArtifact returns null, no artifact plot is shown. Levels 4 to 8
				// share this pattern with different flavour text.
				artifactReward = GM.player.artifactory.UnlockNextArtifact(0);
				if (artifactReward != null)
				{
					artifactData = ArtifactDB.GetArtifactData(artifactReward.id);
                    GM.GenerateArtifactPlot(artifactData, "\"Slimy?!  Mudhole?!  My home this is!\" - Yodork");
				}
				break;
			case 5: 
				GM.player.maps.GetMap(MapType.tunnel, 7).Unlock();
				artifactReward = GM.player.artifactory.UnlockNextArtifact(0);
				if (artifactReward != null)
				{
					artifactData = ArtifactDB.GetArtifactData(artifactReward.id);
                    GM.GenerateArtifactPlot(artifactData, "\"Why do people keep using turd-ridden tunnels as storage areas for artifacts?  Inquiring minds want to know.\" - Dude with an inquiring mind");
				}
				break;
			case 6:
				artifactReward = GM.player.artifactory.UnlockNextArtifact(0);
				if (artifactReward != null)
				{
					artifactData = ArtifactDB.GetArtifactData(artifactReward.id);
                    GM.GenerateArtifactPlot(artifactData, "\"Man, it really stinks down here... almost as bad as your drawers\" - Everyone");
				}
				break;
			case 7:
				GM.player.maps.GetMap(MapType.tunnel, 9).Unlock();
				artifactReward = GM.player.artifactory.UnlockNextArtifact(0);
				if (artifactReward != null)
				{
					artifactData = ArtifactDB.GetArtifactData(artifactReward.id);
                    GM.GenerateArtifactPlot(artifactData, "\"We almost missed this one - it was totally encrusted in monster poop\" - Adventuring hero");
				}
				break;
			case 8:
				GM.player.maps.GetMap(MapType.tunnel, 10).Unlock();
				artifactReward = GM.player.artifactory.UnlockNextArtifact(0);
				if (artifactReward != null)
				{
					artifactData = ArtifactDB.GetArtifactData(artifactReward.id);
                    GM.GenerateArtifactPlot(artifactData, "\"Hauling heavy artifacts out of these tunnels without noseplugs is torture\" - Adventuring hero");
				}
				break;
			case 9:
				GM.player.library.UnlockNextBook(GM, 0, false);
				GM.player.maps.GetMap(MapType.tunnel, 11).Unlock();
				GM.player.maps.GetMap(MapType.tunnel, 12).Unlock();
				break;
			case 10:
				GM.player.library.UnlockNextBook(GM, 0, false);
				GM.player.maps.GetMap(MapType.tunnel, 13).Unlock();
				break;
			case 11: //Troll hunger
				// A positive id shows the found-troll popup with that id's garden icon; zero or
				// below shows the already-found popup.
				int trollID = GM.player.garden.UnlockNextUpgrade();
				if (trollID > 0)
				    GM.PopUpBox("Troll Discovered","You found a troll down in the tunnel depths!  Escort it to the garden and start feeding it!",3,Feature.garden,"Icons/Garden/"+trollID.ToString(),null);
				else
					GM.PopUpBox("No Troll Found","Looks like there used to be a troll living down here but it already made its way to your fortress!",2,Feature.garden,"Icons/UI/exclamation",null);
				break;
			case 12:
				GM.player.maps.GetMap(MapType.tunnel, 16).Unlock();
				GM.player.maps.GetMap(MapType.tunnel, 17).Unlock();
				GM.player.maps.GetMap(MapType.tunnel, 18).Unlock();
				break;
			case 13:
				GM.player.maps.GetMap(MapType.tunnel, 14).Unlock();
				GM.player.maps.GetMap(MapType.tunnel, 15).Unlock();
				break;
			case 18:
				GM.player.maps.GetMap(MapType.tunnel, 19).Unlock();
				break;
			case 19:
				GM.player.maps.GetMap(MapType.tunnel, 20).Unlock();
				break;
			case 20:
				break;
			default:
				break;
		}

		//update Tunnel Nodes
		GM.mapSelectionMgr.DisplayTunnelNodes();

		
	}
}

/*
 * Holds the Game Center achievements as shared static objects and reports each one at most once
 * per run. An achievement with an objective is reported only when the value passed in reaches it.
 * One built without an objective has 0, so the single-argument overload reports it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System;

public class GCAchievement {
	public String id;
	public float objective;
	
	public GCAchievement(String id){
		this.id = id;
		this.objective = 0;
	}
	public GCAchievement(String id, float objective){
		this.id = id;
		this.objective = objective;
	}
}

public static class GCAchievements
{
	public static GCAchievement DISTANCE = new GCAchievement("distance", 250000);
	public static GCAchievement KICKS = new GCAchievement("kicks", 10);
	public static GCAchievement PENGUINS = new GCAchievement("penguins", 999);
	public static GCAchievement HEIGHT = new GCAchievement("height", 5000);
	public static GCAchievement SPEED = new GCAchievement("speed", 500);
	public static GCAchievement BIRDS = new GCAchievement("birds");
	public static GCAchievement RAINICORN = new GCAchievement("rainicorn");
	public static GCAchievement COMET = new GCAchievement("comet");
	public static GCAchievement MONOCHROMICORN = new GCAchievement("monochromicorn");
	public static GCAchievement PRINCESS = new GCAchievement("princess");
	public static GCAchievement UPGRADES = new GCAchievement("upgrades");
	public static GCAchievement MAX_PUNT = new GCAchievement("maxpunt");
	
	public static void report(GCAchievement obj){
		report(obj, 0);
	}
	public static void report(GCAchievement obj, float num)
	{
		if(AvailableFeature.hasGameCenter() == false) {
			return;
		}
		
		// An empty id marks an achievement already reported this run.
		if(obj.id == String.Empty) {
			return;
		}
		
		if(Social.localUser.authenticated == false) {
			return;
		}

		string achievement_id = obj.id;
		float objective = obj.objective;
		
		// E.g. DISTANCE with 120000 returns and with 260000 reports; report(obj) passes 0, so it
		// can never complete DISTANCE.
		if(num < objective) {
			return;
		}
		
		IAchievement achievement = Social.CreateAchievement();
        achievement.id = achievement_id;
        achievement.percentCompleted = 100f;

        // Progress is always sent as 100 percent, and the callback only logs the result.
        Social.ReportProgress (achievement_id, 100f, result => {
	        if (result){
	            Debug.Log ("Successfully reported achievement progress "+achievement_id+".");
			}
	        else {
	            Debug.Log ("Failed to report achievement "+achievement_id+".");
			}
	    });
		
		// Clearing the shared static id blocks every later report, whatever the callback reports.
		obj.id = string.Empty;
		
	}
}

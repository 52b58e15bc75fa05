/*
 * Groups MonoBehaviours under string names and switches between groups by enabling only the
 * members of the chosen group and disabling every other registered behaviour. A behaviour may sit
 * in several groups, but it is listed once in the master list, which is the list changeToGroup
 * walks.
 */
using UnityEngine;
using System.Collections;

public class SimpleFSM {
	
	private Hashtable _groups;
	private ArrayList _monoBehaviours;
	private string _currentGroup;
	
	public SimpleFSM() {
		_groups = new Hashtable();
		_monoBehaviours = new ArrayList();	
	}
	
	public string currentGroup {
		
		get {
			return _currentGroup;
		}
	}
	
	public void addBehaviour(string groupName, MonoBehaviour monoBehaviour) {
		if(!_groups.Contains(groupName)) {
			_groups[groupName] = new ArrayList();
		}
		
		if(_monoBehaviours.IndexOf(monoBehaviour)==-1) {
			_monoBehaviours.Add(monoBehaviour);	
		}
			
		if(((ArrayList)_groups[groupName]).IndexOf(monoBehaviour)==-1) {
			((ArrayList)_groups[groupName]).Add(monoBehaviour);	
		}
	}
	
	public void changeToGroup(string groupName) {
		_currentGroup = groupName;
		foreach(MonoBehaviour monoBehaviour in _monoBehaviours) {
			// The group name must already have been added through addBehaviour; an unknown name
			// gives a null list, and this cast then fails.
			bool newState = ((ArrayList)_groups[groupName]).IndexOf(monoBehaviour)!=-1;
			monoBehaviour.enabled = newState;
		}
	}
}

/*
 * Contract for a versioned data model: applying updates, forced cleaning, persistent data, and a
 * hook after player creation.
 */
using System.Collections;
using pririto.storage;

public interface DataModel 
{
	string getVersion();
	void update(IDictionary newData,int version);
	void forceClean(IDictionary newData,int version);
	IDictionary getPersistentData();
	
	void PostPlayerCreation(PlayerData player);
}

/*
 * Holds production, storehouse and merchant state plus a game time defaulting to current UTC.
 */
using System;
using Newtonsoft.Json;

public class DataFromFile
{
	public DataFromFile()
	{
	}

	public ProductionControllerData productionController;

	public StorehouseData storehouse;

	public MerchantData merchant;

	public DateTime gameTime = DateTime.UtcNow;
}

/*
 * Sends city requests: list paging, migration, migration-time reset, country-type selection and
 * investment. Each packs its int arguments into a fresh SFSObject.
 */
using UnityEngine;

using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Logging;




public class NetSendCity : NetSendBase
{

	public NetSendCity()
	{

	}

	public void CsCityList( int pageindex )
	{
		ISFSObject data = new SFSObject();
		data.PutInt("C1", pageindex);
		NetWorkManager.GetInstance.RequestMessage("City.LIST", data);
	}

	public void CsCityMigration( int ecityid )
	{
		ISFSObject data = new SFSObject();
		data.PutInt("C1", ecityid);
		NetWorkManager.GetInstance.RequestMessage("City.MIGRATION", data);
	}

	/// <summary>
	/// Sends no arguments, so the command name alone carries the request.
	/// </summary>
	public void CsInitMigrationTime()
    {
        ISFSObject data = new SFSObject();
        NetWorkManager.GetInstance.RequestMessage("City.INIT", data);
    }

	// 국가 타입 인덱스 전달.
	public void CsSelectCountryTypeID(int ecountrytypeid)
    {
        ISFSObject data = new SFSObject();
        data.PutInt("C1", ecountrytypeid);
        NetWorkManager.GetInstance.RequestMessage("City.SELECT_COUNTRYTYPEID", data);
    }

    /// <summary>
    /// Investment goes to the Investment.INVESTMENT command rather than City.*, with I1 as the
    /// count and I2 as the city id.
    /// </summary>
    public void CsCityInvenstment(int count, int city_id )
    {
        ISFSObject data = new SFSObject();
        data.PutInt("I1", count);
        data.PutInt("I2", city_id);
        NetWorkManager.GetInstance.RequestMessage("Investment.INVESTMENT", data);
    }





}

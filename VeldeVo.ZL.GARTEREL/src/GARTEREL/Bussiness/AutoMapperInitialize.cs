/*
 * Registers the EntitiesModelProFile mapping profile with AutoMapper's static Mapper; Initialize
 * must run once before any Mapper call.
 */
using AutoMapper;

namespace VeldeVo.ZL.GARTEREL.Bussiness
{
    /// <summary>
    /// AutoMapper初始化器
    /// </summary>
    public static class AutoMapperInitialize
    {
        public static void Initialize()
        {
            Mapper.Initialize(cfg => { cfg.AddProfile(new EntitiesModelProFile()); });
        }
    }
}

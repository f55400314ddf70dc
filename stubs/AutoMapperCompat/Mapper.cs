// Stand-in for the static AutoMapper.Mapper of AutoMapper before 8, as the project calls it:
// Mapper.Initialize(cfg => ...) before every map, then Mapper.Map<S, D>(source[, destination]).
// Written from the project's calls. AutoMapper 8 refuses a second Initialize and validates inline
// maps; this wrapper resets the configuration on each Initialize (so the last one wins, as before 8)
// and turns inline-map validation off. Being in namespace JALRINEX, it is found before
// `using AutoMapper;` by every caller in a JALRINEX.* namespace.
using System;
using AutoMapper;

namespace JALRINEX
{
    public static class Mapper
    {
        private static readonly object Sync = new object();

        public static void Initialize(Action<IMapperConfigurationExpression> config)
        {
            lock (Sync)
            {
                AutoMapper.Mapper.Reset();
                AutoMapper.Mapper.Initialize(cfg =>
                {
                    cfg.ValidateInlineMaps = false;
                    config(cfg);
                });
            }
        }

        public static TDestination Map<TSource, TDestination>(TSource source)
        {
            return AutoMapper.Mapper.Map<TSource, TDestination>(source);
        }

        public static TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            return AutoMapper.Mapper.Map<TSource, TDestination>(source, destination);
        }
    }
}

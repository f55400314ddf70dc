// Stand-in for what AutoMapper 8 dropped: the member option UseValue(value) of AutoMapper before 8.
// Written from the project's calls (ForMember(d => d.X, o => o.UseValue(v)), also UseValue(null)).
// It sits in the global namespace, so a caller needs no using of its own for it.
// The value is taken when the map is configured, as UseValue did, and handed to MapFrom.
using AutoMapper;

public static class UseValueExtensions
{
    public static void UseValue<TSource, TDestination, TMember, TValue>(this IMemberConfigurationExpression<TSource, TDestination, TMember> options, TValue value)
    {
        options.MapFrom((source, destination) => value);
    }

    public static void UseValue<TSource, TDestination, TMember>(this IMemberConfigurationExpression<TSource, TDestination, TMember> options, object value)
    {
        options.MapFrom((source, destination) => (TMember)value);
    }
}

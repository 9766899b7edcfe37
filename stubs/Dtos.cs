// Stand-ins for the ABP packages Volo.Abp.Ddd.Application.Contracts (PagedResultDto), Volo.Abp.Localization
// (AbpLocalizationOptions), Volo.Abp.AspNetCore.Mvc.UI (AbpUiResource) and Volo.Abp.ObjectMapping
// (IObjectMapper, handed on to Mapster): none is served by NuGet here.
using System;
using System.Collections.Generic;
using Mapster;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Application.Dtos
{
    public class PagedResultDto<T>
    {
        public long TotalCount { get; set; }

        public IReadOnlyList<T> Items { get; set; } = new List<T>();

        public PagedResultDto()
        {
        }

        public PagedResultDto(long totalCount, IReadOnlyList<T> items)
        {
            TotalCount = totalCount;
            Items = items;
        }
    }
}

namespace Volo.Abp.Localization
{
    public class AbpLocalizationOptions
    {
        public LocalizationResourceDictionary Resources { get; } = new();
    }

    public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
    {
        public LocalizationResource Add<TResource>(string defaultCultureName)
        {
            var resource = new LocalizationResource(typeof(TResource), defaultCultureName);
            // A resource type that is added twice makes the dictionary's Add throw
            // ArgumentException in this stub, whereas ABP checks first and throws an AbpException.
            Add(typeof(TResource), resource);
            return resource;
        }

        public LocalizationResource Get<TResource>()
        {
            return TryGetValue(typeof(TResource), out var resource)
                ? resource
                : throw new AbpException("Can not find a resource with given type: " + typeof(TResource).AssemblyQualifiedName);
        }
    }

    public class LocalizationResource
    {
        public Type ResourceType { get; }

        public string DefaultCultureName { get; }

        public List<Type> BaseResourceTypes { get; } = new();

        public LocalizationResource(Type resourceType, string defaultCultureName)
        {
            ResourceType = resourceType;
            DefaultCultureName = defaultCultureName;
        }

        public LocalizationResource AddBaseTypes(params Type[] types)
        {
            BaseResourceTypes.AddIfNotContains(types);
            return this;
        }
    }
}

namespace Localization.Resources.AbpUi
{
    public class AbpUiResource
    {
    }
}

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper
    {
        TDestination Map<TSource, TDestination>(TSource source);
    }

    public class MapsterObjectMapper : IObjectMapper, ITransientDependency
    {
        public TDestination Map<TSource, TDestination>(TSource source)
        {
            return source.Adapt<TSource, TDestination>();
        }
    }
}

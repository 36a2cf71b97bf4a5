/*
 * Defines a scan profile: its identity, owner and authorized users, its barcode detection rules,
 * its scan settings and its separation, population and page-removal strategies. None of the
 * reference-type properties has an initializer, so each one stays null until it is assigned or
 * deserialized.
 */
using System;
using System.Collections.Generic;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Population;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.PageRemoval;

namespace EVVIVO.ScanHost.Contracts.Configuration.Profile
{
    public class BarcodeDetectionConfigurations
    {
        public List<BarcodeDetectionConfiguration> Configurations { get; set; }
        public Version Version { get; set; } = new Version("1.6.0.0");
    }

    public class BarcodeDetectionConfiguration
    {
        public string BarcodeName { get; set; }
        /// <summary>
        /// Nullable, so a barcode rule can exist with no content type attached.
        /// </summary>
        public Guid? ContentTypeId { get; set; }
        public BarcodeType Type { get; set; }
        public LocationType Location { get; set; }
        public Direction Direction { get; set; }
        public int PageNumber { get; set; }
        public int OrderNumber { get; set; }
        public string Value { get; set; }
        public int ScanDistance { get; set; }
    }

    /// <summary>
    /// Profile Type defaults to 0, which is not a named ScanProfileType, so it needs to be set
    /// explicitly.
    /// </summary>
    public class ScanProfile
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public ScanProfileType Type { get; set; }
        public string Process { get; set; }
        public SecurityIdentity Creator { get; set; }
        public List<SecurityIdentity> AuthorizedUsers { get; set; }
        public BarcodeDetectionConfigurations BarcodeDetectionConfigurations { get; set; }
        public ScanSettings ScanSettings { get; set; }

        public SeparationSettings SeparationSettings { get; set; }

        public PopulationSettings PopulationSettings { get; set; }

        public PageRemovalSettings PageRemovalSettings { get; set; }

        public DateTime LastModified { get; set; }
    }

    /// <summary>
    /// Identifies a user or a group, depending on IsGroup, by catalog id, token and name.
    /// </summary>
    public class SecurityIdentity
    {
        public Guid CatalogId { get; set; }

        public string Token { get; set; }

        public bool IsGroup { get; set; }

        public string Name { get; set; }
    }
}

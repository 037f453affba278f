/*
 * Describes an update to send to a client: an optional base version plus patches of that base's
 * version, validated by the constructor. One factory compares the server's and a client's version
 * files. The other picks from available base and patch updates under dependency and license rules.
 * Merge combines a database-derived diff with a client-derived one. Lookups use
 * Array.BinarySearch, so patch arrays are expected to be sorted by DatedVersionNumber2 ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Hosts;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public class VersionFileDiff
    {
        /// <summary>
        /// Base to install first. When it is null, the diff carries only patches for the base the
        /// client already has.
        /// </summary>
        private readonly DatedVersionNumber2 _version;
        /// <summary>
        /// Never null after construction, because a null argument becomes an empty array.
        /// </summary>
        private readonly DatedVersionNumber2[] _patches;

        /// <summary>
        /// When patches are present, the base text is replaced by the last patch's number and each
        /// patch's Patch part. For example, Patch parts 3 and 5 give "&lt;last number&gt; (3,5)".
        /// With no base and no patches the result is empty.
        /// </summary>
        public override string ToString()
        {
            var result = string.Empty;
            if (Version != null)
                result += Version.VersionNumber.ToString();

            if (Patches != null && Patches.Length > 0)
            {
                result = string.Format("{0} ({1})", Patches.Last().VersionNumber.ToString(), string.Join(",", Patches.Select(p => p.VersionNumber.Patch.ToString()).ToArray()));
            }
            return result;
        }
        public DatedVersionNumber2 Version { get { return _version; } }
        public DatedVersionNumber2[] Patches { get { return _patches; } }

        public bool ContainsVersion(DatedVersionNumber2 ver)
        {
            // A version at or below the base per CompareTo counts as contained; otherwise it needs
            // an exactly equal patch.
            if (Version != null && Version.CompareTo(ver) >= 0)
            {
                return true;
            }
            
            if (Patches != null && Patches.Count(e => e.CompareTo(ver) == 0) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only if every listed version is contained, and an empty sequence gives true.
        /// </summary>
        public bool ContainsVersion(IEnumerable<DatedVersionNumber2> versionList)
        {
            foreach (var versionNumber in versionList)
            {
                if (!ContainsVersion(versionNumber))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Compares base numbers only, ignoring dates. A higher base covers ver. An equal base must
        /// hold each of ver's patches per CompareTo. A lower base never covers it.
        /// </summary>
        public bool ContainsVersion(VersionFile ver)
        {
            if (Version.VersionNumber > ver.Version.VersionNumber)
                return true;

            if (Version.VersionNumber == ver.Version.VersionNumber)
            {
                foreach (var patch in ver.Patches)
                {
                    if (Patches.Count(e => e.CompareTo(patch) == 0) == 0)
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each patch is compared only with the one before it, so a repeated number is rejected
        /// only when the repeats are adjacent, which sorted input ensures.
        /// </summary>
        private VersionFileDiff(DatedVersionNumber2 version, params DatedVersionNumber2[] patches)
        {
            _version = version;
            patches = patches ?? new DatedVersionNumber2[0];
            DatedVersionNumber2 prev = null;
            foreach (var p in patches)
			{
                // With a base, every patch must match its version per VersionEquals, be numbered
                // strictly above it, and not be dated earlier.
                if (version != null && !version.VersionNumber.VersionEquals(p.VersionNumber))
                    throw new ArgumentException("Версии патчей должны совпадать с версией обновления");
                if (version != null && version.VersionNumber >= p.VersionNumber)
                    throw new ArgumentException("Версии патчей должны быть больше версии обновления");
                if (version != null && version.Date > p.Date)
                    throw new ArgumentException("Дата версии патча должна быть больше даты версии обновления");
                if (prev != null && p.VersionNumber == prev.VersionNumber)
                    throw new ArgumentException("Версии патчей не должны повторяться");
                // Without a base, patches only have to agree with one another per VersionEquals.
                if (version == null && prev != null && !prev.VersionNumber.VersionEquals(p.VersionNumber))
                    throw new ArgumentException("Версии патчей должны принаделжать одной версии обновления");
                prev = p;
			}
            _patches = patches;
        }

        /// <summary>
        /// True when any client patch is missing from server.Patches or is dated differently there;
        /// a client with no patches gives false.
        /// </summary>
        private static bool ClientHasWrongPatch(VersionFile server, VersionFile client)
        {
            foreach (var cp in client.Patches)
            {
                var sp = Array.BinarySearch(server.Patches, cp);
                if (sp < 0)
                    return true;
                if (server.Patches[sp].Date != cp.Date)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Создает принципиально новый <see cref="VersionFileDiff"/> из обновления <paramref name="server"/> для <paramref name="client"/>
        /// отбрасывая ненужную информацию.
        /// </summary>
        /// <param name="server">Обновление, которое по мнению сервера подходит для клиента</param>
        /// <param name="client">Текущее состояние базы у клиента</param>
        /// <returns>Обновление с выкинутыми ненужными патчами</returns>
        public static VersionFileDiff CreateFrom(VersionFile server, VersionFile client)
        {
            // A different base number or date means a different base, so the server base and all
            // its patches are sent.
            if (server.Version.VersionNumber != client.Version.VersionNumber || server.Version.Date != client.Version.Date)
            {
                return new VersionFileDiff(server.Version, server.Patches);
            }
            else
            {
                // When the client has more patches than the server, the server patches the client
                // lacks (by number and date) are resent together with the base. If none are
                // lacking, the walk below finds nothing missing.
                if (server.Patches.Length < client.Patches.Length)
                {
                    var intersectedPatches = server.Patches.ToList();
                    intersectedPatches.RemoveAll(cp => client.Patches.Any(sp => sp.VersionNumber == cp.VersionNumber && sp.Date == cp.Date));
                    if (intersectedPatches.Count > 0)
                    {
                        return new VersionFileDiff(server.Version, intersectedPatches.ToArray());
                    }
                }
                else if (ClientHasWrongPatch(server, client))
                {
                    // The client holds a patch the server lacks or has dated differently, so the
                    // base is resent with all server patches.
                    return new VersionFileDiff(server.Version, server.Patches);
                }

            }
            // Same base and a client with no patches: all server patches are sent without the
            // base.
            if (server.Patches.Length > 0 && client.Patches.Length == 0)
            {
                return new VersionFileDiff(null, server.Patches);
            }

            // Two-pointer walk over patch arrays sorted by number. Smaller client patches are
            // skipped, and any server patch with no equal client number is kept. For example,
            // server patches 1,2,3,4 against client patches 2,4 leave 1 and 3. Dates were already
            // matched earlier on this path.
            var rest = new List<DatedVersionNumber2>();
            for (int i = 0, j = 0; i < server.Patches.Length; i++)
            {
                var sp = server.Patches[i];
                var cp = j < client.Patches.Length ? client.Patches[j] : null;
                while (cp != null && cp.VersionNumber < sp.VersionNumber)
                    cp = ++j < client.Patches.Length ? client.Patches[j] : null;

                if (cp == null)
                {
                    rest.Add(sp);
                }
                if (cp != null && sp.VersionNumber != cp.VersionNumber)
                {
                    rest.Add(sp);
                }
                // An equal number consumes the client patch, so the next server patch is compared
                // with the following client patch.
                if (cp != null && sp.VersionNumber == cp.VersionNumber)
                {
                    j++;
                }
                
            }
            return new VersionFileDiff(null, rest.ToArray());
        }

        /// <summary>
        /// From updates keyed by path, chooses the newest base above server.Version and the patches
        /// that apply to the chosen base or to the server's own. Keys go in sorted order, so each
        /// newly chosen base resets the patches gathered before it.
        /// </summary>
        public static VersionFileDiff CreateFrom(Dictionary<VersionedPath, DatedVersionNumber2> updates, VersionFile server, DependencyFile dependency)
        {
            var version = (DatedVersionNumber2)null;
            var patches = new List<DatedVersionNumber2>();
            var keys = new VersionedPath[updates.Keys.Count];
            updates.Keys.CopyTo(keys, 0);
            Array.Sort(keys);
            // cannotUpdate is true when this module's license check fails. It enables three date
            // rules below: patches dated before the base are skipped, an older patch with the same
            // number stops blocking a newer one, and a dependency dated after the patch blocks it.
            var cannotUpdate = !MetaData.LicenseChecker.TryModuleLicensed(MetaData.LicensedModules.IGotItf);
            // Надо во всех случаях патчить до последней
            foreach (var key in keys)
            {
                var update = updates[key];
                if (update.VersionNumber != key.Version)
                {
                    // так быть не должно никогда
                    throw new ArgumentException("updates");
                }

                // The base that patches must fit: the base chosen so far, or the server's base
                // until a newer one is found.
                var prev = version ?? server.Version;

                // VersionFile обновления не может быть младше, чем текущая версия
                if (update.VersionNumber < prev.VersionNumber)
                {
                    continue;
                }

                if (key.Type == VersionedPathType.Base)
                {
                    // т.к. массив отсортирвоан, значит в обновления идет по старшинтству версии
                    // но при равной версии - решает дата обновления, т.к. патчи в пределах версии
                    // идут, по сути, беззаконно
                    if (update.VersionNumber > prev.VersionNumber || (update.VersionNumber == prev.VersionNumber && update.Date > prev.Date))
                    {
                        // Patches gathered so far fit the replaced base, so they are dropped.
                        version = update;
                        patches.Clear();
                    }
                }
                else if (key.Type == VersionedPathType.Patch)
                {
                    // Only patches of the base's version per VersionEquals are considered, and a
                    // patch numbered exactly as the base is skipped.
                    if (!update.VersionNumber.VersionEquals(prev.VersionNumber) || prev.VersionNumber == update.VersionNumber)
                    {
                        continue;
                    }

                    if (cannotUpdate && prev.Date > update.Date)
                    {
                        continue;
                    }

                    // The patches already present: the server's installed ones while no newer base
                    // has been chosen, plus those gathered in this call, sorted for BinarySearch.
                    var protectedPatches = new List<DatedVersionNumber2>(prev == server.Version ? server.Patches : new DatedVersionNumber2[0]);
                    protectedPatches.AddRange(patches);
                    var array = protectedPatches.ToArray();
                    Array.Sort(array);

                    var index = Array.BinarySearch(array, update);
                    if (cannotUpdate && index >= 0 && array[index].Date < update.Date)
                        index = -1;
                    if (index < 0)
                    {
                        // Every dependency must be met, either by being at or below the base or by
                        // appearing among the present patches. skipUpdate stays true, and the
                        // patch is added, only if all dependencies are met, so a patch with no
                        // dependencies is always added.
                        var depVers = dependency[update.VersionNumber];
                        var skipUpdate = true;
                        foreach (var depVer in depVers)
                        {
                            DatedVersionNumber2 dp = null;
                            if (depVer <= prev.VersionNumber)
                            {
                                dp = prev;
                            }
                            else
                            {
                                index = Array.BinarySearch(array, new DatedVersionNumber2(depVer));
                                if (index >= 0)
                                    dp = array[index];
                            }

                            if (dp == null)
                            {
                                skipUpdate = false;
                                break;
                            }

                            if (cannotUpdate && dp.Date > update.Date)
                            {
                                skipUpdate = false;
                                break;
                            }
                        }
                        if (skipUpdate)
                            patches.Add(update);
                    }
                }
            }

            // Patches were appended in key order, so they are sorted before the constructor checks
            // them against the chosen base.
            patches.Sort();
            return new VersionFileDiff(version, patches.ToArray());
        }

        /// <summary>
        /// Создает пустое обновление
        /// </summary>
        public static VersionFileDiff Empty
        {
            get
            {
                return new VersionFileDiff(null, new DatedVersionNumber2[0]);
            }
        }

        /// <summary>
        /// Сливает два обновления (по возможности) в одно 
        /// </summary>
        /// <param name="dbDiff">Обновление, полученное из БД</param>
        /// <param name="serverDiff">Обновление, созданное по данным клиента</param>
        /// <returns>Объединенное обновление или полностью новое от сервера</returns>
        public static VersionFileDiff Merge(VersionFileDiff dbDiff, VersionFileDiff serverDiff)
        {
            // A server diff that carries a base replaces the database diff entirely.
            if (serverDiff.Version != null)
                return serverDiff;
            // When either side is empty, the other side is returned unchanged.
            if (dbDiff.Version == null && dbDiff.Patches.Length == 0)
                return serverDiff;
            if (serverDiff.Version == null && serverDiff.Patches.Length == 0)
                return dbDiff;

            // merge version
            var version = dbDiff.Version;

            // merge patches
            var list = new List<DatedVersionNumber2>();

            // serverDiff holds only patches here. The result keeps dbDiff's base and takes the
            // server entry wherever a db patch matches one. For example, db patches 1,3 and server
            // patches 3,4 give 1, the server's 3, and then 4.
            foreach (var pathc in dbDiff.Patches)
            {
                // find db patch in server diff
                var serverPatchIndex = Array.BinarySearch(serverDiff.Patches, pathc);

                // not found, keep old patch
                if (serverPatchIndex < 0)
                {
                    list.Add(pathc);
                    continue;
                }

                // else substitude with new patch
                list.Add(serverDiff.Patches[serverPatchIndex]);
            }

            // add patches from server diff that were not in db
            foreach (var pathc in serverDiff.Patches)
            {
                // list is built in dbDiff order, so List.BinarySearch stays valid only while
                // dbDiff patches are sorted. Server patches are inserted at their sorted position
                // to keep the order that later searches and the constructor need.
                var dbPatchIndex = list.BinarySearch(pathc);
                if (dbPatchIndex < 0)
                    list.Insert(~dbPatchIndex, pathc);
            }

            // The constructor throws if a server patch does not fit dbDiff's base.
            return new VersionFileDiff(version, list.ToArray());
        }
    }
}

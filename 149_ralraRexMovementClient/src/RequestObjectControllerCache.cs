/*
 * Lazily loads requests by global id through a RequestObjectController built with a null argument,
 * and keeps each result in a dictionary for later lookups.
 */
using ralraRex.MetaData.Core;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Client;
using System;
using System.Collections.Generic;

namespace ralraRex.Movement.Client
{
    /// <summary>
    /// кэширует объект заявки по его идентификатору
    /// </summary>
    internal class RequestObjectControllerCache
    {
        private readonly Dictionary<Guid, REQUEST> _dict;
        private readonly RequestObjectController _controller;
        public RequestObjectControllerCache()
        {
            _dict = new Dictionary<Guid, REQUEST>();
            _controller = new RequestObjectController(null);
        }

        public REQUEST this[Guid id]
        {
            get
            {
                // An empty id returns null without a load. Otherwise whatever Get returns, null
                // included, is stored, so each id is loaded at most once.
                if (id == Guid.Empty)
                {
                    return null;
                }
                if (!_dict.ContainsKey(id))
                {
                    _dict.Add(id, _controller.Get(id));
                }
                return _dict[id];
            }
        }
    }
}

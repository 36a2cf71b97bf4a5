/*
 * Pairs each OCR work item with a callback and hands unclaimed items out one at a time.
 * RequestWork marks an item checked out but keeps it queued until CompletedWork matches its Guid,
 * removes it and runs its callback.
 */
using EVVIVO.Ocr.Pas.Worker;
using System;
using System.Collections.Generic;

namespace EVVIVO.Ocr.Pas.Host
{
    public class WorkQueue
    {
        List<OcrContract> _queue = new List<OcrContract>();
        bool _running = true;
        public OcrWork RequestWork()
        {
            lock (_queue)
            {
                // While paused, null is returned even if unclaimed items remain.
                if (_running && _queue.Count > 0)
                {
                    // Scans in insertion order: if item 0 is checked out and item 1 is not, item 1
                    // is returned.
                    for (int i = 0; i < _queue.Count; i++)
                    {
                        OcrWork work = _queue[i].Work;
                        if (!work.CheckedOut)
                        {
                            work.CheckedOut = true;
                            return work;
                        }
                    }

                }
            }
            return null;

        }

        public void AddWork(OcrWork work, Action<OcrResponse> callback)
        {
            lock (_queue)
            {
                _queue.Add(new OcrContract(work, callback));
            }
        }

        public void CompletedWork(OcrResponse response)
        {
            OcrContract contract = default(OcrContract);
            bool found = false;
            lock (_queue)
            {
                for (int i = 0; i < _queue.Count; i++)
                {
                    // Only the first matching item is removed; an unmatched response is ignored.
                    if (response.Guid == _queue[i].Work.Guid)
                    {
                        contract = _queue[i];
                        _queue.RemoveAt(i);
                        found = true;
                        break;
                    }
                }
            }
            if (found)
            {
                // Runs after the lock is released, so the callback does not block other callers.
                contract.Callback(response);
            }

        }

        public void Pause()
        {
            _running = false;
        }

        public void Start()
        {            
            _running = true;
        }

        public void Clear()
        {            
            // Cleared items never get their callback run.
            lock (_queue) { _queue.Clear(); }
        }
    }
}
